/*
 * Abstract base for view models tied to a MasterDetailMainPage: it keeps the page, exposes the
 * application singleton, holds bindable login and connection strings, and derives title, help
 * visibility and online state. Subclasses must supply Help, which ShowHelp shows in an information
 * dialog under Title.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Views;

namespace Telbera.MobileAction.ViewModels
{
    public abstract class BaseViewModel : NotificationObject, IThemeViewModel
    {
        public MasterDetailMainPage Page { get; protected set; }
        public Code.Application Application => Code.Application.Instance;

        /// <summary>
        /// The interface sees the same Code.Application instance, typed as BaseApplication.
        /// </summary>
        BaseApplication IThemeViewModel.Application => Application;

        #region bindings

        #region standard

        public virtual string LoadingText { get => Properties.Resources.Loading; }

        public virtual string Username { get; set; }

        public virtual string Password { get; set; }

        public virtual string DeviceId { get; set; }

        public virtual string CloudUrl { get; set; }

        public virtual string ConnAction { get; set; }
        public virtual string SystemId { get; set; }

        #endregion

        #region Common

        /// <summary>
        /// Defines the <see cref="Title" />,
        /// The "Title" is the main text that is displayed inside the NavBar as the main NavBar title.<br />
        /// </summary>
        public virtual string Title { get; set; } = Code.Application.Instance.Title;

        /// <summary>
        /// Gets whether a help text is available.
        /// </summary>
        public virtual bool IsHelpVisible => !string.IsNullOrWhiteSpace(Help);

        public abstract string Help { get; }

        public virtual string PageTitleFont { get; set; } = "glyphicons-halflings-regular.ttf#glyphicons-halflings-regular";

        #endregion

        #region additions

        /// <summary>
        /// Online state is read from the page's main view model on every access, so Page must be
        /// set; the opacity is 1 online and 0.4 offline.
        /// </summary>
        public virtual bool IsOnline { get => Page.MainViewModel.IsOnline; }
        public bool IsOffline { get => !IsOnline; }
        public double IsOnlineOpacity { get => IsOnline ? 1 : 0.4; }

        #endregion

        #endregion

        protected BaseViewModel(MasterDetailMainPage page)
        {
            Page = page;
        }

        #region functions

        /// <summary>
        /// Being async void lets this be called from event handlers; exceptions from the dialog are
        /// not returned to the caller.
        /// </summary>
        public async void ShowHelp()
        {
            await CommonOperations.ShowDialog(Page, Help, Title, null, MessageType.Information);
        }
        #endregion


    }
}
