/*
 * Popup page that shows a message, with the page as its own binding context. The message label is
 * hidden whenever the message is null or empty, and the frame width follows the screen width.
 */
using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
namespace Telbera.MobileAction.Common_Features
{
	public partial class LoadingPopup : global::Mopups.Pages.PopupPage
	{
		public string Message
		{
			get => (string)GetValue(MessageProperty);
			set => SetValue(MessageProperty, value);
		}

		public LoadingPopup()
		{
			InitializeComponent();
			// Makes bindings in the page's markup resolve against this page's own properties.
			BindingContext = this;
			global::Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
			{
				// MainDisplayInfo.Width is in pixels, so dividing by Density converts it to
				// device-independent units before 40 is subtracted. For example, 1080 px at
				// density 3 gives 360 − 40 = 320. The assignment is posted to the main thread
				// because it changes a UI element.
				Frame.WidthRequest = global::Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Width / global::Microsoft.Maui.Devices.DeviceDisplay.Current.MainDisplayInfo.Density - 40;
			});
		}

		public static readonly global::Microsoft.Maui.Controls.BindableProperty MessageProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("Message", typeof (string), typeof (LoadingPopup), (object?)null, global::Microsoft.Maui.Controls.BindingMode.OneWay, (global::Microsoft.Maui.Controls.BindableProperty.ValidateValueDelegate?)null, MessagePropertyChanged, (global::Microsoft.Maui.Controls.BindableProperty.BindingPropertyChangingDelegate?)null, (global::Microsoft.Maui.Controls.BindableProperty.CoerceValueDelegate?)null, (global::Microsoft.Maui.Controls.BindableProperty.CreateDefaultValueDelegate?)null);

		static void MessagePropertyChanged(global::Microsoft.Maui.Controls.BindableObject bindable, object oldvalue, object newvalue)
		{
			var popupPage = (LoadingPopup)bindable;
			popupPage.MessageLabel.Text = (string)newvalue;
			// A null or empty message hides the label, leaving the popup without a text line.
			popupPage.MessageLabel.IsVisible = !string.IsNullOrEmpty((string)newvalue);
		}
	}
}
