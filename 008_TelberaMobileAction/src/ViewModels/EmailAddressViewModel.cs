using Telbera.Common.Code;
using Telbera.Common.Controls;
using Telbera.Common.Extensions;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Xamarin.Forms;
using Telbera.MobileAction.Code;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// Email page view model
    /// </summary>
    public class EmailAddressViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public override string Title => Resources.EmailAddress;
        /// <summary>
        /// Gets the help.
        /// </summary>
        /// <value>The help.</value>
        public override string Help
        {
            // Returns null, meaning this page supplies no help text.
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailAddressViewModel"/> class.
        /// </summary>
        /// <param name="page">Page.</param>
        public EmailAddressViewModel(MasterDetailMainPage page) : base(page) { }
    }
}
