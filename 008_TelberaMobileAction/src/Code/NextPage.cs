/*
 * Resolves the target app and page of a navigation request from names or GUID strings. The result
 * goes into flags that tell the caller whether to navigate, whether the target is a command, and
 * whether resolution failed. An empty page name means no navigation. The "Same Page" value and the
 * "Commands" app are treated as commands without any lookup. A missing app name falls back to the
 * current app, and a failed lookup fills in empty app and page objects with an error message.
 */
using System;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;

namespace Telbera.MobileAction.Code
{
    public class NextPage
    {
        public bool GotoNextPage { get; set; }
        public bool IsCommand { get; set; }
        public bool IsSuccess { get; set; } = true;
        public string ErrorMessage { get; set; } = string.Empty;
        public WelralinAppItem App { get; set; }
        public WelralinPageItem Page { get; set; }
        public string NextPageName { get; set; }
        public bool IsFreshPage { get; set; }

        protected readonly string CommandApp = "Commands";
        protected readonly string SamePage = "Same Page";


        public NextPage(string appName, string pageName, string currentAppName, bool isFreshPage = false)
        {
            if (!string.IsNullOrWhiteSpace(pageName))
            {
                IsFreshPage = isFreshPage;
                NextPageName = pageName;
                // The comparison is ordinal and case-sensitive, and the page name is not trimmed,
                // so "same page" takes the lookup path.
                if (!pageName.Equals(SamePage))
                {
                    appName = !string.IsNullOrWhiteSpace(appName) ? appName : currentAppName;
                    // The app name is trimmed before this comparison, so " Commands " still counts
                    // as the command app.
                    if (!appName.SafeTrim().Equals(CommandApp))
                    {
                        // A GUID-shaped string is looked up as an app identifier; any other string
                        // is looked up as an app name.
                        if (Guid.TryParse(appName, out _))
                        {
                            App = LocalLogic.GetAppByGuidId(appName);
                        }
                        else
                        {
                            App = LocalLogic.GetAppByName(appName);
                        }

                        if (App != null)
                        {
                            // A GUID page name is looked up on its own; any other page name is
                            // looked up within the resolved app.
                            if (Guid.TryParse(pageName, out _))
                            {
                                Page = LocalLogic.GetPage(pageName);
                            }
                            else
                            {
                                Page = LocalLogic.GetPage(App, pageName);
                            }

                            if (Page != null)
                            {
                                // The resolved page's own name replaces the requested one, so a
                                // GUID request ends with a readable name.
                                NextPageName = Page.AddoPageName;
                                GotoNextPage = true;
                                IsCommand = false;
                                IsSuccess = true;
                            }
                            else
                            {
                                SetError();
                            }
                        }
                        else
                        {
                            SetError();
                        }
                    }
                    else
                    {
                        GotoNextPage = true;
                        IsCommand = true;
                    }
                }
                else
                {
                    GotoNextPage = true;
                    IsCommand = true;
                }
            }
            else
            {
                GotoNextPage = false;
            }
        }

        /// <summary>
        /// App and Page are set to new empty items rather than null, so a caller's null check on
        /// Page still passes after a failure. IsSuccess and ErrorMessage carry the failure.
        /// </summary>
        private void SetError(string errorMessage = "Page cannot load due to some errors")
        {
            this.GotoNextPage = false;
            this.IsCommand = false;
            this.App = new WelralinAppItem();
            this.Page = new WelralinPageItem();
            this.IsSuccess = false;
            this.ErrorMessage = errorMessage;
        }
    }
}
