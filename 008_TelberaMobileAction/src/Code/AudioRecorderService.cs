/*
 * Records audio with Plugin.Maui.Audio into a fresh GUID-named .wav file in the cache directory on
 * each start. StopRecording stops and drops the recorder and returns that path, or returns null
 * when nothing is recording, as on a second stop.
 */
using Plugin.Maui.Audio;

namespace Telbera.MobileAction.Code;

public class AudioRecorderService
{
    private readonly IAudioManager _audioManager;
    private IAudioRecorder _recorder;
    private string _filePath;

    public AudioRecorderService()
    {
        _audioManager = AudioManager.Current;
    }

    public async Task StartRecording()
    {
        _filePath = Path.Combine(FileSystem.CacheDirectory, $"{Guid.NewGuid()}.wav");
        _recorder = _audioManager.CreateRecorder();
        await _recorder.StartAsync(_filePath);
    }

    public async Task<string> StopRecording()
    {
        if (_recorder == null)
            return null;
        await _recorder.StopAsync();
        _recorder = null;
        return _filePath;
    }
}
