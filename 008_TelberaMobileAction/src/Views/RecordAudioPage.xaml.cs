/*
 * Xamarin.Forms page that stores the master-detail page it was opened from and binds a
 * RecordAudioViewModel built with itself; OnAudioRecorded passes an Attachment to AudioRecorded
 * subscribers.
 */
using Telbera.MobileAction.Models;
using Telbera.MobileAction.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordAudioPage : ContentPage
    {
        public event EventHandler<Attachment> AudioRecorded;

        public MasterDetailMainPage Page { get; protected set; }

        public RecordAudioPage (MasterDetailMainPage page)
		{
            Page = page;

            InitializeComponent();

            // The view model gets this page, so it can reach Page and OnAudioRecorded.
            BindingContext = new RecordAudioViewModel(this);
		}

        public virtual void OnAudioRecorded(Attachment attachment)
        {
            // With no subscribers, the attachment is silently dropped.
            AudioRecorded?.Invoke(this, attachment);
        }
    }
}
