// Temporary: stands in for LoginPage (Views/LoginPage.cs with Views/DotNetPage.xaml) while that page is
// not in the build, so that the splash page can hand on to it. It goes when LoginPage.cs comes in.
using Xamarin.Forms;

namespace Telbera.MobileAction.Views
{
    public class LoginPage : ContentPage
    {
        public LoginPage(string NotificationPage, string[] tagsNames, bool callingFromLogOut = false)
        {
            Title = nameof(LoginPage);
            Content = new Label { Text = "The app opened LoginPage, which is not built yet." };
        }
    }
}
