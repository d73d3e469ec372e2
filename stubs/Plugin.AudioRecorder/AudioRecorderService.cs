// Stand-in for Plugin.AudioRecorder's AudioRecorderService, which is not served: this machine has no
// microphone, so what it hears is a recording file the host provides, copied to a new file on stop.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.AudioRecorder
{
    /// <summary>
    /// Records audio to a new file, one recording at a time.
    /// </summary>
    public class AudioRecorderService
    {
        TaskCompletionSource<bool> recording;
        string audioFilePath;

        /// <summary>
        /// The file that stands in for what the microphone hears; none by default.
        /// </summary>
        public static string RecordingSource { get; set; }

        /// <summary>
        /// Kept for the callers: a file has no silence to wait for, so a recording ends on StopRecording.
        /// </summary>
        public bool StopRecordingAfterTimeout { get; set; }

        public TimeSpan AudioSilenceTimeout { get; set; }

        public bool IsRecording { get; private set; }

        /// <summary>
        /// Starts a recording. The task returned holds a task that completes when the recording ends.
        /// </summary>
        public Task<Task> StartRecording()
        {
            audioFilePath = null;
            recording = new TaskCompletionSource<bool>();
            IsRecording = true;
            return Task.FromResult<Task>(recording.Task);
        }

        /// <summary>
        /// Ends the recording; its file is written unless continueProcessing is false. Nothing is
        /// written when the host provides no recording.
        /// </summary>
        public Task StopRecording(bool continueProcessing = true)
        {
            if (IsRecording)
            {
                IsRecording = false;
                if (continueProcessing && File.Exists(RecordingSource))
                {
                    var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(RecordingSource));
                    File.Copy(RecordingSource, path);
                    audioFilePath = path;
                }
                recording.TrySetResult(true);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The file of the last recording, or null when it wrote none.
        /// </summary>
        public string GetAudioFilePath() => audioFilePath;
    }
}
