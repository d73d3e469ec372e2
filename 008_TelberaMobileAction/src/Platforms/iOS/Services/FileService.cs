/*
 * Implements the app's file operations on iOS: paths in the documents and library folders,
 * reading, writing and deleting files and folders, previewing a file, recording audio and picking
 * a document. Most methods that take a path first strip a file URL prefix, so callers can pass
 * either form. The recorder and the picker each return a task whose completion source a native
 * callback resolves later. Recording state lives in the recorder, file URL and completion source
 * fields, which OpenAudioRecorder, StopRecording and the finish handler share.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Models;
using AudioToolbox;
using AVFoundation;
using CoreGraphics;
using Foundation;
using Microsoft.ApplicationInsights;
using QuickLook;
using UIKit;
using UniformTypeIdentifiers;

namespace Telbera.MobileAction.Platforms.iOS.Services
{
	public class FileService : IFileService
	{
		AVAudioRecorder recorder;
		NSUrl audioFileUrl;
		TaskCompletionSource<AudioRecorderResult> taskCompletionSource;
	
		public string DocumentsPath => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

		public string DocumentsPathSplash => GetDocumentsPath();

		/// <summary>
		/// Returns the full path of splashscreen.png in the documents folder, not the folder
		/// itself.
		/// </summary>
		public string GetDocumentsPath()
		{
			return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
			"splashscreen.png");
		}
		public byte[] ConvertImage(string filePath)
		{
			return File.ReadAllBytes(filePath);
		}

		public string GetDatabasePath(string databaseName)
		{
			// Climbs one level from Documents and then into Library/data, so database files sit
			// beside the documents folder rather than inside it.
			string libraryPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "..", "Library", "data");

			// The folder is created on first use, so a database can be opened at the returned
			// path.
			if (!System.IO.Directory.Exists(libraryPath))
			{
				System.IO.Directory.CreateDirectory(libraryPath);
			}

			return System.IO.Path.Combine(libraryPath, databaseName);
		}

		public void Save(string filePath, Stream stream)
		{
			// Remove the "file:///" prefix if present
			filePath = filePath.RemoveFilePrefix();

			// Remove the file name from the path
			string directoryPath = Path.GetDirectoryName(filePath);

			// Check if the directory exists, create it if it does not
			if (!string.IsNullOrEmpty(directoryPath))
			{
				CreateDirectory(directoryPath);
			}

			// FileMode.Create truncates an existing file. Copying starts at the source stream's
			// current position, so the caller must rewind the stream if it needs the whole
			// content.
			using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
			{
				stream.CopyTo(fileStream);
			}
		}

		public Stream Load(string filePath)
		{
			// Remove the "file:///" prefix if present
			filePath = filePath.RemoveFilePrefix();

			// The caller owns the returned stream and must dispose it; a missing file throws
			// instead of returning null.
			return new FileStream(filePath, FileMode.Open, FileAccess.Read);
		}

		public byte[] ConvertVideo(string filePath)
		{
			return File.ReadAllBytes(filePath);
		}

		public Stream Create(string filePath)
		{
			// Remove the "file:///" prefix if present
			filePath = filePath.RemoveFilePrefix();

			// Like Save, this truncates an existing file. The stream is readable and writable and
			// is owned by the caller.
			return new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
		}

		public void Open(string filePath)
		{
			// The preview item's title is the file name, and the full path is passed through
			// unchanged, without removing a file prefix.
			var previewItem = new QlPreviewItemFileSystem(Path.GetFileName(filePath), filePath);
			var previewer = new QLPreviewController()
			{
				DataSource = new PreviewControllerDataSource(previewItem)
			};

			UIApplication.SharedApplication.KeyWindow
				.RootViewController
				.PresentViewController(previewer, true, null);
		}


		public bool Exists(string filePath)
		{
			// Remove the "file:///" prefix if present
			filePath = filePath.RemoveFilePrefix();

			return File.Exists(filePath);
		}

		public void Delete(string filePath)
		{
			// Remove the "file:///" prefix if present
			filePath = filePath.RemoveFilePrefix();

			File.Delete(filePath);
		}

		public void DeleteDirectory(string path)
		{
			path = path.RemoveFilePrefix();

			if (DirectoryExists(path))
			{
				// The delete is recursive, so all contents go with the folder; a folder that
				// doesn't exist is skipped instead of throwing.
				System.IO.Directory.Delete(path, true);
			}
		}
		static bool DirectoryExists(string path)
		{
			path = path.RemoveFilePrefix();

			return System.IO.Directory.Exists(path);
		}

		public void CreateDirectory(string path)
		{
			path = path.RemoveFilePrefix();

			if (!DirectoryExists(path))
			{
				System.IO.Directory.CreateDirectory(path);
			}
		}

		public DateTime GetLastWriteTime(string filePath)
		{
			filePath = filePath.RemoveFilePrefix();

			return File.GetLastWriteTime(filePath);
		}

        public Task<AudioRecorderResult> OpenAudioRecorder()
        {
			// Replacing the source means the finish handler completes the task from the most
			// recent call.
			taskCompletionSource = new TaskCompletionSource<AudioRecorderResult>();

			AVAudioSession session = AVAudioSession.SharedInstance();
			AVAudioSessionCategoryOptions options = new();
			// The play-and-record category allows microphone capture, and the session is activated
			// before the recorder is created.
			session.SetCategory(AVAudioSessionCategory.PlayAndRecord, options, out NSError err);
			session.SetActive(true);

			// 44.1 kHz mono AAC at high quality, matching the .m4a file named below.
			var audioSettings = new AudioSettings
			{
				SampleRate = 44100,
				Format = AudioFormatType.MPEG4AAC,
				NumberChannels = 1,
				AudioQuality = AVAudioQuality.High
			};

			// Every call uses the same file name, so each recording overwrites the previous one.
			var recordingPath = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
				"recordedAudio.m4a");

			audioFileUrl = NSUrl.FromFilename(recordingPath);
			recorder = AVAudioRecorder.Create(audioFileUrl, audioSettings, out var errore);
			// On a creation error the task is faulted with the native error's description, and no
			// recording starts.
			if (errore is not null)
			{
				taskCompletionSource.SetException(new Exception(errore.LocalizedDescription));

                return taskCompletionSource.Task;
			}
				

			recorder.PrepareToRecord();
			// The returned task stays pending until recording ends, normally through
			// StopRecording, which raises FinishedRecording.
			recorder.Record();
			recorder.FinishedRecording += Recorder_FinishedRecording;

			return taskCompletionSource.Task;
		}

        private void Recorder_FinishedRecording(object sender, AVStatusEventArgs e)
        {
			// A successful finish yields the recorded file's path; an unsuccessful one completes
			// the task with null rather than faulting it.
			if(e.Status)
			{
				var result = new AudioRecorderResult
				{
					FilePath = audioFileUrl.Path
				};

				taskCompletionSource.SetResult(result);
			}
			else
			{
				taskCompletionSource.SetResult(null);
			}
				
			// Clearing the field makes later StopRecording calls do nothing until a new recording
			// starts.
			recorder.Dispose();
			recorder = null;
        }

		public void StopRecording()
		{
			// Stopping raises FinishedRecording, which resolves the pending task.
			if (recorder is not null && recorder.Recording)
			{
				recorder.Stop();
			}
		}

		/// <summary>
		/// Files picked from outside the app's sandbox can be read only inside a security-scoped
		/// access window. If access is refused, the result is null.
		/// </summary>
		private static byte[] GetOutsideFileContent(NSUrl securityScopedUrl)
		{
			byte[] fileContent;

			if (securityScopedUrl.StartAccessingSecurityScopedResource())
			{
				fileContent = GetFileContent(securityScopedUrl);

				securityScopedUrl.StopAccessingSecurityScopedResource();
			}
			else
			{
				fileContent = null;
			}

			return fileContent;
		}

		private static byte[] GetFileContent(NSUrl url)
		{
			NSData data = null;

			var coordinator = new NSFileCoordinator();

			// A coordinated read lets other writers finish before the data is loaded; the accessor
			// block receives the URL to read from.
			coordinator.CoordinateRead(url, default(NSFileCoordinatorReadingOptions), out var error,
				i => { data = NSData.FromUrl(i); });

			// A coordination error or missing data gives null instead of an exception.
			if (error is not null || data is null)
			{
				return null;
			}

			return data.ToArray();
		}

		private static byte[] GetOutsideFileContent(NSUrl[] securityScopedUrls)
		{
			byte[] fileContent = null;
			if (securityScopedUrls is not null)
			{
				// Returns after the first URL that grants access. If none does, or the array is
				// null or empty, the result is null.
				foreach (var securityScopedUrl in securityScopedUrls)
				{
					if (securityScopedUrl.StartAccessingSecurityScopedResource())
					{
						// The whole array is passed on, and GetFileContent returns the content of
						// the array's first URL.
						fileContent = GetFileContent(securityScopedUrls);

						securityScopedUrl.StopAccessingSecurityScopedResource();

						return fileContent;
					}
					else
					{
						fileContent = null;
					}
				}
			}

			return fileContent;
		}

		private static byte[] GetFileContent(NSUrl[] urls)
		{
			NSData data = null;

			NSError error = null;

			if (urls is not null)
			{
				// The loop returns on its first pass, so only the first URL is read; for example,
				// for [a, b] only a is loaded.
				foreach (var url in urls)
				{
					new NSFileCoordinator().CoordinateRead(url, default(NSFileCoordinatorReadingOptions), out error,
					i => data = NSData.FromUrl(i));

					if (error is not null || data is null)
					{
						return null;
					}

					return data.ToArray();
				}
			}

			// This is reached only for a null or empty array, where data is still null, so the
			// result is null.
			if (error is not null || data is null)
			{
				return null;
			}

			return data.ToArray();
		}
		
		public Task<Attachment> OpenFilePicker()
		{
			// These type identifiers let the picker offer documents of all the listed kinds, from
			// text and images to archives and executables.
			var allowedUTIs = new string[] {
				UTTypes.AliasFile.ToString(),UTTypes.AppleScript.ToString(),UTTypes.Application.ToString(),UTTypes.ApplicationBundle.ToString(),
				UTTypes.Archive.ToString(),UTTypes.AssemblyLanguageSource.ToString(),UTTypes.Audio.ToString(),UTTypes.AudiovisualContent.ToString(),UTTypes.BinaryPropertyList.ToString(),UTTypes.Bookmark.ToString(),UTTypes.Bundle.ToString(),
				UTTypes.CalendarEvent.ToString(),UTTypes.CHeader.ToString(),UTTypes.CommaSeparatedText.ToString(),UTTypes.CompositeContent.ToString(),UTTypes.Contact.ToString(),UTTypes.Content.ToString(),
				UTTypes.CPlusPlusHeader.ToString(),UTTypes.CPlusPlusSource.ToString(),UTTypes.CSource.ToString(),UTTypes.Data.ToString(),UTTypes.Database.ToString(),UTTypes.DelimitedText.ToString(),UTTypes.Directory.ToString(),UTTypes.DiskImage.ToString(),
				UTTypes.EmailMessage.ToString(),UTTypes.Executable.ToString(),UTTypes.Folder.ToString(),UTTypes.Font.ToString(),UTTypes.Framework.ToString(),UTTypes.Image.ToString(),
				UTTypes.InternetLocation.ToString(),UTTypes.Item.ToString(),UTTypes.JavaScript.ToString(),UTTypes.Log.ToString(),UTTypes.Message.ToString(),UTTypes.MountPoint.ToString(),UTTypes.Movie.ToString(),UTTypes.MP3.ToString(),
				UTTypes.ObjectiveCPlusPlusSource.ToString(),UTTypes.ObjectiveCSource.ToString(),UTTypes.Package.ToString(),UTTypes.PerlScript.ToString(),UTTypes.PlainText.ToString(),UTTypes.Playlist.ToString(),UTTypes.PluginBundle.ToString(),UTTypes.Presentation.ToString(),UTTypes.PropertyList.ToString(),UTTypes.PythonScript.ToString(),UTTypes.QuickLookGenerator.ToString(),UTTypes.QuickTimeMovie.ToString(),
				UTTypes.RawImage.ToString(),UTTypes.Resolvable.ToString(),UTTypes.RubyScript.ToString(),UTTypes.Script.ToString(),UTTypes.ShellScript.ToString(),UTTypes.SourceCode.ToString(),UTTypes.SpotlightImporter.ToString(),UTTypes.Spreadsheet.ToString(),UTTypes.SystemPreferencesPane.ToString(),UTTypes.TabSeparatedText.ToString(),UTTypes.Text.ToString(),UTTypes.ThreeDContent.ToString(),UTTypes.ToDoItem.ToString(),UTTypes.UnixExecutable.ToString(),UTTypes.VCard.ToString(),UTTypes.Video.ToString(),UTTypes.Volume.ToString(),UTTypes.WebArchive.ToString(),UTTypes.X509Certificate.ToString()
			};


			var taskComptionSource = new TaskCompletionSource<Attachment>();

			// Takes the major part of the OS version string to choose which pick event to handle;
			// for example, "16.4.1" gives 16.
			int iosMajorVersion = Convert.ToInt32(UIDevice.CurrentDevice.SystemVersion.Split('.')[0]);

			var pickerMenuController = new UIDocumentMenuViewController(allowedUTIs, UIDocumentPickerMode.Open);
			pickerMenuController.WasCancelled += (sender, args) => {

				taskComptionSource.SetResult(null);
			};

			pickerMenuController.DidPickDocumentPicker += (sender, args) => {
				var pickerController = args.DocumentPicker;

				// Only Open mode is handled; any other mode completes the task with null without
				// showing the picker.
				if (pickerController.DocumentPickerMode == UIDocumentPickerMode.Open)
				{
					pickerController.WasCancelled += (s, e) => {

						taskComptionSource.SetResult(null);
					};

					// On 11 and later the multi-URL event is used; earlier versions use the
					// single-URL event.
					if (iosMajorVersion >= 11)
					{
						// in iOS 11 one gets the URL, not the document when picking it - caution: for the new iOS features
						pickerController.DidPickDocumentAtUrls += (s, e) => {
							Attachment attachment = null;
							var selectedFiles = e.Urls;
							var fileContent = GetOutsideFileContent(selectedFiles);
							// Each pass replaces the attachment, so with several URLs the result
							// is named after the last one. If no content was read, the result is
							// null.
							foreach (var selectedFile in selectedFiles)
							{
								if (fileContent is not null)
								{
									attachment = new Attachment(
									selectedFile.LastPathComponent,
									fileContent);
								}
							}

							taskComptionSource.SetResult(attachment);
						};
					}
					else
					{
						// In iOS 8-10 one gets a URL, not the document when picking it - caution: this API is deprecated and replaced by a new one
						if (iosMajorVersion < 11)
							pickerController.DidPickDocument += (s, e) => {
								Attachment attachment = null;

								var selectedFile = e.Url;

								var fileContent = GetOutsideFileContent(selectedFile);
								if (fileContent is not null)
								{
									attachment = new Attachment(
									selectedFile.LastPathComponent,
									fileContent);
								}
								taskComptionSource.SetResult(attachment);
							};
					}

					// The chosen picker is presented over the key window's root controller after
					// its handlers are attached.
					UIApplication.SharedApplication.KeyWindow
					.RootViewController
					.PresentViewController(pickerController, true, null);
				}
                else
                {
					taskComptionSource.SetResult(null);
				}
			};

			pickerMenuController.ModalPresentationStyle = UIModalPresentationStyle.Popover;

			var rootViewController = UIApplication.SharedApplication.KeyWindow.RootViewController;

			rootViewController.PresentViewController(pickerMenuController, true, null);

			var presentationPopover = pickerMenuController.PopoverPresentationController;

			// The popover controller is read after presenting, and it is configured only when one
			// exists.
			if (presentationPopover is not null)
			{
				presentationPopover.SourceView = rootViewController.View;
				presentationPopover.PermittedArrowDirections = UIPopoverArrowDirection.Down;
				
				var viewFrame = rootViewController.View.Frame;

				// The anchor starts a quarter of the way across and halfway down the root view,
				// half its width wide and its full height tall; for example, a 400x800 view gives
				// x 100, y 400, width 200 and height 800.
				presentationPopover.SourceRect = new CGRect(
					viewFrame.Width / 4,
					viewFrame.Height / 2,
					viewFrame.Width / 2,
					viewFrame.Height
				);
			}


			return taskComptionSource.Task;
		}
	}
}
