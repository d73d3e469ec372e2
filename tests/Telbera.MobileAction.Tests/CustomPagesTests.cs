/*
 * Runs the configured apps end to end against a real server. A cloud server built from a private
 * copy of the sample data listens on a loopback port, and the app starts on a MainLoop with a
 * ConsoleDevice pointed at that server. Each test starts logged in, then drives pages by reading
 * the device's rendered text and sending tap, type and pick commands through Do. Until pumps the
 * loop, marks every page enabled on each pass, and stops when a condition holds or 30 seconds
 * pass; Shows and Do are built on it. Action sheets are answered by MessagingCenter subscriptions,
 * which each test removes in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Host;
using Telbera.MobileAction.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// The app keeps its state in process-wide singletons (Forms' Application.Current, the settings, the cloud client).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbera.MobileAction.Tests
{
    /// <summary>
    /// The configured apps' pages as a user runs them: the host stand-in and its console device, with the cloud
    /// stand-in on loopback over a copy of its sample data (system SAMPLE, user anna).
    /// </summary>
    public sealed class CustomPagesTests : IAsyncLifetime
    {
        /// <summary>
        /// The app's data folder; settings.json here points the app at the server, and tests also
        /// drop contacts, recordings and picked files here.
        /// </summary>
        private readonly string _data = Directory.CreateTempSubdirectory().FullName;
        private readonly MainLoop _loop = new MainLoop();
        /// <summary>
        /// A separate copy of the sample data for each test, so whatever the server writes leaves
        /// the shipped samples untouched.
        /// </summary>
        private readonly string _cloudData = Directory.CreateTempSubdirectory().FullName;
        private WebApplication _server;
        private ConsoleDevice _device;

        public async Task InitializeAsync()
        {
            var sample = Path.Combine(AppContext.BaseDirectory, "SampleData");
            // Files ending in .db are not copied; the server starts from the other sample files
            // only.
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories).Where(i => !i.EndsWith(".db")))
            {
                // Keeps each file's relative path under the copy.
                var target = Path.Combine(_cloudData, Path.GetRelativePath(sample, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Port 0 lets the system pick a free port, which is read back through Urls; log output
            // below Warning is dropped.
            _server = CloudServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", _cloudData, "--Logging:LogLevel:Default", "Warning" });
            await _server.StartAsync();
            // Written before Start so that the app talks to this server.
            File.WriteAllText(Path.Combine(_data, "settings.json"), $"{{\"CloudUrl\":\"{_server.Urls.First()}\"}}");
            // A plain start, as in a new process: no push notification from an earlier start.
            PushNotificationActionService.PushNotificationStatus = false;
            PushNotificationActionService.NotificationUser = string.Empty;
            // Program.Start returns the application, which the device wraps; from here on the
            // screen is read through the device.
            _device = new ConsoleDevice(Program.Start(_loop, _data, string.Empty, string.Empty, string.Empty));
            // A field renders its value in brackets before its label, so "] System ID" matches
            // that field whatever it holds.
            Do("type", "] System ID", "SAMPLE");
            Do("type", "] Username", "anna");
            Do("type", "] Password", "anna123");
            Do("tap", "button  Log in");
        }

        /// <summary>
        /// Only the server is stopped; the temporary folders are left in place.
        /// </summary>
        public Task DisposeAsync() => _server.StopAsync();

        /// <summary>
        /// Rendered afresh on every read, so it always reflects the current page.
        /// </summary>
        private string Screen => _device.Render();

        /// <summary>
        /// Waits up to Until's 30 seconds for the text to appear.
        /// </summary>
        private bool Shows(string text) => Until(() => Screen.Contains(text));

        /// <summary>
        /// Runs the main thread until the condition holds or the time is up.
        /// </summary>
        private bool Until(Func<bool> condition)
        {
            // The 30-second limit bounds each wait; Until then reports the condition's value at
            // that point.
            var end = DateTime.UtcNow.AddSeconds(30);
            // An empty action posted every 50 ms keeps the loop turning, so the condition is
            // checked again even when the app posts nothing.
            using (new Timer(_ => _loop.BeginInvoke(() => { }), null, 50, 50))
            {
                _loop.Run(() =>
                {
                    _device.OnIdle();
                    // New pages and modals appear as the app navigates, so the main page and every
                    // modal on its stack are enabled on each pass.
                    var main = Xamarin.Forms.Application.Current?.MainPage;
                    foreach (var page in main == null ? Enumerable.Empty<Page>() : new[] { main }.Concat(main.Navigation.ModalStack))
                        Enable(page);
                    // Returning false ends Run, which happens once the condition holds or the time
                    // is up.
                    return !condition() && DateTime.UtcNow < end;
                });
            }
            // Checked once more so that a condition met on the last pass is reported as true.
            return condition();
        }

        /// <summary>
        /// Marks the pages as shown by a platform, as the device does, so that they send their alerts and action sheets.
        /// </summary>
        private static void Enable(Page page)
        {
            if (page == null)
                return;
            ((IVisualElementController)page).IsPlatformEnabled = true;
            // Child pages, such as those inside a navigation or tabbed page, are enabled too.
            foreach (var child in page.LogicalChildren.OfType<Page>())
                Enable(child);
        }

        /// <summary>
        /// Carries out "verb N value" on the first element whose line on the screen holds the text.
        /// </summary>
        private void Do(string verb, string text, string value = "")
        {
            // Waits for the text first, and fails with the whole screen when it never shows.
            Assert.True(Shows(text), $"'{text}' not on the screen:\n{Screen}");
            // Each rendered line starts with the element's number followed by a dot; the first
            // line holding the text is the one used.
            var line = Screen.Split('\n').First(i => i.Contains(text));
            // The command is the verb, the number and the value; Trim drops the trailing space
            // when the value is empty.
            _device.Execute($"{verb} {line.Split('.')[0].Trim()} {value}".Trim());
        }

        /// <summary>
        /// Saves a visit for the customer on the Visits form and answers the button's "Visit saved" message.
        /// </summary>
        private void SaveVisit(string customer)
        {
            // Opens the Visits form; the labels below include their padded type column, hence the
            // double spaces.
            Do("tap", "tap     Visits");
            Do("type", "extendededitor  [] Customer name", customer);
            Do("tap", "button  Save");
            // OK closes the message shown after Save.
            Do("tap", "label   OK");
        }

        [Fact]
        public void AFormsButtonRunsItsActionShowsItsMessageAndTheListPageShowsTheRowItWrote()
        {
            Do("tap", "tap     Visits");
            Do("type", "extendededitor  [] Customer name", "Nordic Tools");
            // The picker option is chosen by its number.
            Do("pick", "picker  Kind", "2");
            Do("tap", "button  Save");
            // The message counts the visits saved so far, 1 here because the server starts from a
            // fresh copy.
            Assert.True(Shows("label   Visit saved, 1 in all"), Screen);
            Do("tap", "label   OK");

            // After OK, the list page is expected to show the saved row with its kind and its
            // date.
            Assert.True(Shows("label   Nordic Tools"), Screen);
            Assert.Contains("label   SALE", Screen);
            // The date tool's configured format is the one written.
            Assert.Contains("label   " + DateTime.Today.ToString("yyyy-MM-dd"), Screen);
        }

        [Fact]
        public void TheVisitsPageCountsTheVisitsOnATapAndFindsACustomersFirstVisit()
        {
            SaveVisit("Acme");
            Do("tap", "label   Count my visits");
            // One visit has been saved, so the count reads 1.
            Assert.True(Shows("label   1"), Screen);

            Do("type", "entry   [] Customer", "Acme");
            // Searching by the customer name is expected to find the visit just saved as the first
            // visit.
            Do("tap", "tap     Search");
            Assert.True(Shows("label   First visit"), Screen);
            Assert.Contains("label   Acme", Screen);
        }

        [Fact]
        public void ANewContactIsSavedWithAnAddressBookEmailAndNoPhoneAndTheListShowsItAtOnce()
        {
            // contacts.json in the data folder is the address book the email picker is expected to
            // list.
            File.WriteAllText(Path.Combine(_data, "contacts.json"), "[{\"Name\":\"Erik Lund\",\"Emails\":[\"erik.lund@example.com\"]}]");
            Do("tap", "tap     Contacts");
            Assert.True(Shows("label   Service desk"), Screen);
            Do("tap", "button  Add contact");
            Do("type", "extendededitor  [] Name", "Erik Lund");
            Do("tap", "tap     Email address");
            Assert.True(Shows("label   erik.lund@example.com"), Screen);
            var screen = Screen.Split('\n').ToList();
            // The email's switch has no text of its own, so the first switch line after the
            // email's line is tapped.
            _device.Execute("tap " + screen.Skip(screen.FindIndex(i => i.Contains("erik.lund@example.com"))).First(i => i.Contains("switch")).Split('.')[0].Trim());
            Do("tap", "button  Done");
            // Done is expected to put the chosen email into the form's entry.
            Assert.True(Shows("entry   [erik.lund@example.com]"), Screen);
            Do("tap", "button  Save");

            Assert.True(Shows("label   Erik Lund"), Screen);
            // Back on the list, the new contact is expected without a reload, next to the Add
            // contact button.
            Assert.Contains("button  Add contact", Screen);
            // The search bar narrows the list before the contact is opened.
            Do("type", "extendedsearchbar", "Erik");
            Do("tap", "item    Erik Lund");
            Assert.True(Shows("label   erik.lund@example.com"), Screen);
        }

        [Fact]
        public void ANameTypedAndClearedFallsShortOfItsMinimumLength()
        {
            Do("tap", "tap     Contacts");
            Do("tap", "button  Add contact");
            Do("type", "extendededitor  [] Name", "X");
            // The field now renders as [X], so it is found by that value and then cleared.
            Do("type", "extendededitor  [X] Name", "");
            Do("tap", "button  Save");

            // With the name empty, Save is expected to report the minimum length of 1.
            Assert.True(Shows("Enter at least 1 characters in Name."), Screen);
        }

        [Fact]
        public void ALongLabelShowsItsStartAndATapShowsItWhole()
        {
            Do("tap", "tap     Contacts");
            // The long label is expected to end in Read more, and a tap on it opens the whole text
            // in a web view.
            Do("tap", "Read more");

            Assert.True(Shows("web     The service desk answers questions on orders, deliveries and invoices on weekdays from 8 to 16."), Screen);
        }

        [Fact]
        public void AScannedCodeFillsTheToolsTheScannerNames()
        {
            Do("tap", "tap     Visits");
            Do("tap", "button  Scan");
            // The code typed into the scanner's field is expected to land in the form's editor.
            Do("type", "] code in front of the camera", "Harbour Cafe");

            Assert.True(Shows("extendededitor  [Harbour Cafe]"), Screen);
        }

        [Fact]
        public void ADownloadToolFetchesTheDocumentAndOpensIt()
        {
            // The report is fetched for a saved visit, so the file is expected to begin with
            // "Service report 1".
            SaveVisit("Acme");
            Do("tap", "button  Visit report");

            // The download is expected under Attachments in the documents path; Until waits for it
            // to appear.
            var file = Path.Combine(Code.FileService.Instance.DocumentsPath, "Attachments", "report.txt");
            Assert.True(Until(() => File.Exists(file)), Screen);
            Assert.StartsWith("Service report 1", File.ReadAllText(file));
        }

        [Fact]
        public void ASearchBoxOffersWhatItsSearchFindsAndTakesTheChosenRecord()
        {
            Do("tap", "tap     Visits");
            Assert.True(Shows("button  Scan"), Screen);
            // The search box has no label, so it is taken as the first editor line after the Scan
            // button.
            var searchBox = Screen.Split('\n').SkipWhile(i => !i.Contains("button  Scan")).First(i => i.Contains("extendededitor"));
            _device.Execute("tap " + searchBox.Split('.')[0].Trim());
            Assert.True(Shows("item    Service desk"), Screen);
            Do("type", "extendedsearchbar", "desk");
            // The offered item joins the name and the phone number; choosing it should put only
            // the name in the editor.
            Do("tap", "item    Service desk - +46 8 123 456");

            Assert.True(Shows("extendededitor  [Service desk]"), Screen);
        }

        [Fact]
        public void ARiskCategoryChosenOnItsPageIsListedOnTheForm()
        {
            Do("tap", "tap     Visits");
            Do("tap", "button  Risk category");
            Do("type", "] Describe the risk", "Wet floor");
            // Consequence and probability are both picked, by number, before Add element.
            Do("pick", "Select consequence", "1");
            Do("pick", "Select probability", "1");
            Do("tap", "button  Add element");

            // The description is expected in the form's risk list, under its caption.
            Assert.True(Shows("label   Wet floor"), Screen);
            Assert.Contains("label   Risks on site", Screen);
        }

        /// <summary>
        /// Adds an attachment of the type to the Visits form's attachment tool, where it shows the text, and checks it in with
        /// Save; the cloud then holds a visit document with the extension.
        /// </summary>
        private void CheckInAttachment(AttachmentType type, string shown, string extension, params string[] taps)
        {
            // Any action sheet a page sends is answered with the attachment type's name, which
            // selects the source.
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => sheet.SetResult(type.GetName()));
            try
            {
                Do("tap", "tap     Visits");
                // Matches the first editor line that still shows empty brackets.
                Do("type", "extendededitor  []", "Acme");
                Do("tap", "button  Add attachment");
                // Extra taps, such as Start and Stop for a recording, run before the attachment is
                // expected on screen.
                foreach (var tap in taps)
                    Do("tap", tap);
                Assert.True(Shows(shown), Screen);
                Do("tap", "button  Save");
                // Save is expected to check the attachment in and report it with this message.
                Assert.True(Shows("The attachment was updated."), Screen);
                Do("tap", "button  OK");

                // The server keeps the documents under environments/SAMPLE/documents/VISIT; any
                // file there with the extension counts.
                var documents = Path.Combine(_cloudData, "environments", "SAMPLE", "documents", "VISIT");
                Assert.True(Directory.GetFiles(documents, "*." + extension, SearchOption.AllDirectories).Any(), Screen);
            }
            finally
            {
                // Unsubscribed in finally so that a failed test does not answer a later test's
                // action sheets.
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            }
        }

        [Fact]
        public void APhotoAddedToTheAttachmentToolIsCheckedInWithTheButtonsAction()
        {
            var media = Directory.CreateTempSubdirectory().FullName;
            // A small file with the jpg extension, put in the folder the media plugin picks from.
            File.WriteAllBytes(Path.Combine(media, "site.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            Plugin.Media.CrossMedia.MediaFolder = media;
            // The attachment tool is expected to show the photo with its type, (image/jpeg).
            CheckInAttachment(AttachmentType.GalleryPhoto, "(image/jpeg)", "jpg");
        }

        [Fact]
        public void AFilePickedForTheAttachmentToolIsCheckedInWithTheButtonsAction()
        {
            // The file service is the first start's in this process, as on a device.
            var pick = Directory.CreateDirectory(Path.Combine(Code.FileService.Instance.DocumentsPath, "pick")).FullName;
            // A text file named quote.pdf is expected to be checked in with the pdf extension.
            File.WriteAllText(Path.Combine(pick, "quote.pdf"), "%PDF-1.4");
            try
            {
                CheckInAttachment(AttachmentType.File, "quote.pdf", "pdf");
            }
            finally
            {
                // Removed afterwards, because the documents path lasts for the whole process and
                // later tests would see the file.
                File.Delete(Path.Combine(pick, "quote.pdf"));
            }
        }

        [Fact]
        public void AFormShowsItsYesNoSwitchAndRadioTools()
        {
            Do("tap", "tap     Inspections");

            Assert.True(Shows("label   Site tidy"), Screen);
            Assert.Contains("tap     Rainy", Screen);
            Assert.Contains("label   Power", Screen);
            // The check box shows its caption and the theme's image of its state.
            Do("tap", "tap     Fire exit clear");
            var screen = Screen.Split('\n').ToList();
            // The theme's image of the checked state is expected two lines below the caption.
            Assert.Contains("Theme/iconcheckboxchecked.png", screen[screen.FindIndex(i => i.Contains("tap     Fire exit clear")) + 2]);
        }

        [Fact]
        public void ARiskQuestionIsCountedAndTheEvaluationIsMarkedDone()
        {
            Do("tap", "tap     Inspections");
            // Answering Yes to the risk question is expected to raise the count to 1.
            Do("tap", "tap     Yes");
            Assert.True(Shows("label   Risks found: 1"), Screen);
            Do("tap", "button  Assessment");
            Do("type", "extendededitor  []", "Slippery");
            Do("tap", "button  Done");
            // The check mark shows that the assessment is done.
            Assert.True(Shows("label   \u2713"), Screen);

            // Reopened, the assessment holds its text.
            Do("tap", "button  Assessment");
            // Reopening the assessment should show the text typed before.
            Assert.True(Shows("extendededitor  [Slippery]"), Screen);
        }

        [Fact]
        public void ARecordingAddedToTheAttachmentToolIsCheckedInWithTheButtonsAction()
        {
            // A file named recording.wav in the data folder; the Start and Stop taps are expected
            // to add it as an audio attachment.
            File.WriteAllBytes(Path.Combine(_data, "recording.wav"), new byte[] { 0x52, 0x49, 0x46, 0x46 });
            CheckInAttachment(AttachmentType.Audio, "(audio/", "wav", "button  Start", "button  Stop");
        }

        [Fact]
        public void AFolderOpensWithItsFilesAndSubfoldersAndAFileOpens()
        {
            // Any action sheet is answered with Open.
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => sheet.SetResult("Open"));
            try
            {
                Do("tap", "tap     Documents");
                // The app's DocBox panel lists its top folder (Manuals); inside it, the subfolder (Drawings) comes first.
                Do("tap", "tap     Manuals");
                Assert.True(Shows("label   Pump manual"), Screen);
                Do("tap", "tap     Drawings");
                Assert.True(Shows("label   Pump drawing"), Screen);
                // The file button shows no text: it is the line after the file's title.
                var screen = Screen.Split('\n').ToList();
                // The line after the file's title is its button.
                _device.Execute("tap " + screen[screen.FindIndex(i => i.Contains("label   Pump drawing")) + 1].Split('.')[0].Trim());

                // The opened file is expected under files/Temp, resolved through ToAbsolutePath.
                var file = Path.Combine(Code.FileService.ToAbsolutePath("files/Temp"), "pump-drawing.txt");
                Assert.True(Until(() => File.Exists(file)), Screen);
                Assert.StartsWith("Pump drawing", File.ReadAllText(file));
            }
            finally
            {
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            }
        }
    }
}
