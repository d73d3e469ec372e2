using Acr.UserDialogs;
using Telbera.Common.Code;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Views;
using Plugin.AudioRecorder;
using Plugin.Media;
using Xamarin.Essentials;
using Size = System.Drawing.Size;

namespace Telbera.MobileAction.ViewModels
{
	/// <summary>
	/// Record audio diary for projects
	/// </summary>
	public class RecordAudioViewModel : NotificationObject, IThemeViewModel
	{
		/// <summary>
		/// Declared for recording at 16 kHz, but the recorder built below is never given this
		/// value.
		/// </summary>
		private const int SampleRate = 16000;

		public RecordAudioPage Page { get; protected set; }

		public BaseApplication Application => Code.Application.Instance;

		#region Private Fields

		/// <summary>
		/// The recorder
		/// </summary>
		private readonly AudioRecorderService recorder;

		/// <summary>
		/// Mirrors the recorder state for binding; it is set before the recorder call so the button
		/// flips to Stop/Start at once.
		/// </summary>
		private bool _isRecording;

		private string _recordButtonText;

		#endregion Private Fields

		#region Public Properties
		/// <summary>
		/// To check whether the recording is going on.
		/// </summary>
		public bool IsRecording
		{
			get { return _isRecording; }
			set
			{
				if (_isRecording != value)
				{
					_isRecording = value;
					OnPropertyChanged("IsRecording");

					// The button caption follows this flag, so any change of recording state also
					// swaps the Start/Stop text.
					RecordButtonText = value ? Properties.Resources.Stop : Properties.Resources.Start;

					// RecordCommand's can-execute state is re-queried whenever recording starts or
					// stops.
					Functions.ChangeCommandCanExecute(RecordCommand);
				}
			}
		}

		/// <summary>
		/// Start/Stop Button Text
		/// </summary>
		public string RecordButtonText
		{
			get { return _recordButtonText; }
			set
			{
				if (_recordButtonText != value)
				{
					_recordButtonText = value;
					OnPropertyChanged("RecordButtonText");
				}
			}
		}

		/// <summary>
		/// Gets or sets the filepath.
		/// </summary>
		/// <value>The filepath.</value>
		public string FilePath { get; set; }

		///<summary> 
		/// Gets a value indicating whether this instance can start.
		/// </summary>
		/// <value><c>true</c> if this instance can start; otherwise, <c>false</c>.
		/// </value>
		public bool CanStart => recorder?.IsRecording == true;

		/// <summary>
		/// Gets a value indicating whether this instance can stop.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance can stop; otherwise, <c>false</c>.
		/// </value>
		public bool CanStop => IsRecording;

		/// <summary>
		/// Gets or sets the record command.
		/// </summary>
		/// <value>The record command.</value>
		public ICommand RecordCommand { get; set; }


		/// <summary>
		/// Gets or sets the cancel command.
		/// </summary>
		/// <value>The cancel command.</value>
		public ICommand CancelCommand { get; set; }

		#endregion Public Properties
		public RecordAudioViewModel(RecordAudioPage page)
		{
			Page = page;
			// Recording does not stop on silence; the user has to stop it. The 15 second silence
			// timeout is set but unused while StopRecordingAfterTimeout is false.
			recorder = new AudioRecorderService
			{
				StopRecordingAfterTimeout = false,
				AudioSilenceTimeout = TimeSpan.FromSeconds(15),
			};

			// A recorder created just now is not recording, so this starts the page in the Start
			// state.
			IsRecording = recorder?.IsRecording == true;

			RecordButtonText = IsRecording ? Properties.Resources.Stop : Properties.Resources.Start;

			RecordCommand = new Command(async () => await RecordAudio());

			//Cancel audio recording if it is recording, otherwise just close the record page.
			CancelCommand = new Command(async () => await CancelRecord());
		}

		/// <summary>
		/// Records the audio.
		/// </summary>
		/// <returns></returns>
		public async Task RecordAudio()
		{
			#region RecordFile
			try
			{
				// One command toggles: the first tap starts recording, the next tap stops it and
				// attaches the file.
				if (!recorder.IsRecording)
				{
					IsRecording = true;
					// StartRecording returns a task whose result is another task that completes
					// when recording ends, so both are awaited.
					await await recorder.StartRecording();
				}
				else
				{
					IsRecording = false;
					await recorder.StopRecording(true);

					// The path is read only after StopRecording has finished, so the file is
					// complete when it is loaded.
					var file = recorder.GetAudioFilePath();

					if (!string.IsNullOrEmpty(file))
					{
						// The bytes are read into the attachment before the file is deleted, so
						// the attachment does not depend on the file on disk.
						var bytes = FileService.Load(file);

						Attachment attach = new Attachment(file, bytes);

						//Attach file to current page.
						Page.OnAudioRecorded(attach);

						//Delete from record file storage
						FileService.Instance.Delete(file);
					}
					else
					{
						UserDialogs.Instance.Toast(Properties.Resources.AudioFailed);
					}

					// The modal page closes whether or not a file was produced.
					await NavigationManager.Instance.CloseModalPage();
				}
			}
			catch (Exception ex)
			{
				// Any failure in starting, stopping or attaching shows the same toast; the
				// exception is then reported to crash tracking.
				UserDialogs.Instance.Toast(Properties.Resources.AudioFailed);

				//App Center Error Tracking here
				CrashesService.TrackInfo(ex);
			}
			#endregion
		}

		/// <summary>
		/// Cancels the record.
		/// </summary>
		/// <returns></returns>
		public async Task CancelRecord()
		{
			try
			{
				#region CancelCommand
				// When nothing is recording, cancelling only closes the page.
				if (recorder.IsRecording)
				{
					IsRecording = false;
					// The recording is stopped and its file discarded, so a cancelled note is
					// never attached.
					await recorder.StopRecording(true);

					var file = recorder.GetAudioFilePath();

					// Delete from record file storage if file exists.
					if (!string.IsNullOrEmpty(file))
					{
						FileService.Instance.Delete(file);
					}
				}
				await NavigationManager.Instance.CloseModalPage();
				#endregion
			}
			catch (Exception ex)
			{
				//App Center Error Tracking here
				CrashesService.TrackInfo(ex);
			}
		}
	}
}
