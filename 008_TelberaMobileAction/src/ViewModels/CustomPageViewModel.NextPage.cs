/*
 * Decides how to move from the current custom page to the page described by a NextPage, then opens
 * it. It first tries to return to a page that is already open. Otherwise it builds the request and
 * parameter lists, optionally runs the target page's back-end code through the cloud client, and
 * merges server results with the current view model's parameters. The target page type then
 * chooses the route: a details page, a new search CustomPage, a context menu, or a quick-access
 * page. The returned flag is true when an existing page was reused or nextPage could not be
 * navigated, and false after a new navigation step.
 */
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using CloudClient = Telbera.MobileAction.Code.CloudClient;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// actionResult may be null and is then fetched. actionResults is the caller's list and is
        /// replaced by the server results when page code succeeds. listItem and resultNumber select
        /// a row when the request is built for a list item.
        /// </summary>
        public async Task<bool> OpenNextPage(string executionPanel, NextPage nextPage, ActionRequest actionResult, List<ActionReturnResult> actionResults, bool refreshAccessPage, bool listItem = false, int resultNumber = 0, object[] pageParameters = null)
        {
            if (nextPage != null && nextPage.GotoNextPage && nextPage.App != null && nextPage.Page != null)
            {
                // A true result here means an open page was reused, so nothing further is built.
                if (await NavigationManager.Instance.ReturnToExsitingPage(nextPage, refreshAccessPage))
                {
                    return true;
                }
            }

            // Reaching this block means nextPage is navigable but no existing page was reused.
            if (nextPage != null && nextPage.GotoNextPage && nextPage.App != null && nextPage.Page != null)
            {
                WelralinPageItem welralinPageItem = nextPage.Page;
                if (actionResult == null)
                {
                    actionResult = await this.GetActionRequest();
                }

                actionResult.Parameters = actionResult.Parameters ?? new List<ActionParameter>();
                List<ActionParameter> parameters;
                // An empty request takes its parameters from a freshly built request. Otherwise
                // the view model's PreviousParameters are used. These are later passed to the new
                // page as its previous parameters.
                if (actionResult.Parameters.Count == 0)
                {
                    var req = await this.GetActionRequest();
                    parameters = (req != null) ? req.Parameters : new List<ActionParameter>();
                }
                else
                {
                    parameters = this.AppBase.PreviousParameters ?? new List<ActionParameter>();
                }

                // This captures the caller's list before page code may reassign actionResults. The
                // reference is compared again in the Form/Wizard branch.
                var parentResults = actionResults ?? new List<ActionReturnResult>();
                // appBase.Parameters is filled only when page code succeeds. Only the QuickAccess
                // branch passes this object on.
                AppBaseViewModel appBase = new AppBaseViewModel
                {
                    PageItem = welralinPageItem,
                    AppItem = nextPage.App,
                    Page = this.Page
                };

                if (!string.IsNullOrEmpty(welralinPageItem.BackEndCode))//Execute page code
                {
                    if (actionResults?.Count > 0)
                    {
                        // Only a non-empty actionResults is merged into the request.
                        MergeParameters(actionResult.Parameters, actionResults.FirstOrDefault().ActionParameters);
                    }

                    // The request is changed in place into a POST page-code call. DbOption and the
                    // page rows' media field names are carried over.
                    actionResult.IsPageCode = true;
                    actionResult.ActionCode = welralinPageItem.BackEndCode;
                    actionResult.Parameters = actionResult.Parameters ?? new List<ActionParameter>();
                    actionResult.HttpMethod = HttpPost.Post.ToString();
                    actionResult.DbOption = welralinPageItem.DbOption;
                    actionResult.MediaFields = QuickAccess.GetMediaNames(welralinPageItem.Rows);
                    var response = await CloudClient.Instance.GetActionResponse(actionResult);
                    // On failure or a cloud error, the merging below is skipped. The switch still
                    // runs with the caller's actionResults.
                    if (response.IsSuccess && QuickAccess.NoCloudError(this.Page, response))
                    {
                        actionResults = response.Results;
                        // Only the first returned result's parameters seed the new page's
                        // parameters.
                        appBase.Parameters = actionResults?.Count > 0 ? actionResults[0].ActionParameters : new List<ActionParameter>();
                        if (actionResult.Parameters != null)
                        {
                            // Request parameters whose names are missing from the server results
                            // are added, by case-insensitive name.
                            foreach (var para in actionResult.Parameters)
                            {
                                if (!appBase.Parameters.Any(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                                {
                                    appBase.Parameters.Add(para);
                                }
                            }
                        }

                        if (this.AppBase?.Parameters != null)
                        {
                            if (appBase?.Parameters != null)
                            {
                                // Selected-row and current-parameter merging happens only for a
                                // named execution panel.
                                if (!string.IsNullOrEmpty(executionPanel))
                                {
                                    // For executionPanel "Orders", this matches field names
                                    // containing "__Orders___IsSelected".
                                    var selectedRowParams = appBase.Parameters.Where(e => e.FieldName.Contains($"__{executionPanel}___{nameof(RowItem.IsSelected)}")).ToList();
                                    if (selectedRowParams?.Count > 0)
                                    {
                                        foreach (var selectedRowParam in selectedRowParams)
                                        {
                                            // RemoveParameters is called for each selected-row
                                            // parameter that has no exact name-and-value match in
                                            // the current view model's parameters.
                                            if (!this.AppBase.Parameters.Any(s => s.FieldName == selectedRowParam.FieldName && s.FieldValue == selectedRowParam.FieldValue))
                                            {
                                                this.AppBase.RemoveParameters(selectedRowParam);
                                            }
                                        }
                                    }

                                    foreach (var para in this.AppBase?.Parameters)
                                    {
                                        // Matching trims only the server-side name. Case is
                                        // ignored, but values must be equal. A current parameter
                                        // is copied when no server parameter has both the same
                                        // name and the same value.
                                        if (!appBase.Parameters.Any(e => e.FieldName.Trim().Equals(para.FieldName, StringComparison.OrdinalIgnoreCase) && e.FieldValue == para.FieldValue))
                                        {
                                            appBase?.Parameters.Add(para);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                switch (welralinPageItem.AddoPageType)
                {
                    case PageType.Form:
                    case PageType.Wizard:
                        List<ActionParameter> results;
                        if (actionResults != null)
                        {
                            // ToList copies the first result's parameters, so adding current
                            // parameters below does not change actionResults. A null
                            // ActionParameters leaves results null, which is handled further down.
                            results = actionResults.Count > 0 ? actionResults[0].ActionParameters?.ToList() : new List<ActionParameter>();
                            if (!string.IsNullOrEmpty(executionPanel) && this.AppBase?.Parameters != null && results != null)
                            {
                                foreach (var para in this.AppBase.Parameters)
                                {
                                    if (!results.Any(e => e.FieldName.Trim().Equals(para.FieldName, StringComparison.OrdinalIgnoreCase) && e.FieldValue == para.FieldValue))
                                    {
                                        results.Add(para);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ActionRequest actionRequestRow = new ActionRequest();
                            if (listItem)
                            {
                                results = this.AppBase.Parameters ?? new List<ActionParameter>();
                                // The current parameters are taken as results, and the view
                                // model's list is reset to empty before the row request for
                                // resultNumber is built.
                                this.AppBase.Parameters = new List<ActionParameter>();

                                var req = await this.GetActionRequest(0, listItem, resultNumber);
                                actionRequestRow = req;
                            }
                            else
                            {
                                var req = await this.GetActionRequest();
                                actionRequestRow = req;
                                results = new List<ActionParameter>();
                            }

                            if (actionRequestRow != null && actionRequestRow.Parameters?.Count > 0)
                            {
                                // The request parameters are combined with results through
                                // AddParameterRange, and its return value becomes the new list.
                                results = actionRequestRow.Parameters.AddParameterRange(results);
                            }
                        }

                        // This covers a first result whose ActionParameters was null.
                        results = results ?? new List<ActionParameter>();
                        results = this.SystemData(results);
                        // parentResults holds the caller's actionResults captured before the page
                        // code ran. Its first entry's parameters are appended last when page code
                        // replaced actionResults.
                        if (parentResults.Count > 0 && !ReferenceEquals(parentResults, actionResults))
                        {
                            if (parentResults[0].ActionParameters?.Count > 0)
                            {
                                results.AddRange(parentResults[0].ActionParameters);
                            }
                        }

                        // The merged results, the previous parameters and the caller's page
                        // parameters open the form or wizard page.
                        await this.GotoDetailsPage(nextPage, results, parameters, pageParameters);

                        break;
                    case PageType.Search:
                        // The search page gets a view model whose parent is the current one. It
                        // receives the current Parameters and any page-code results, with an empty
                        // list when there are none.
                        AppBaseViewModel additional = new AppBaseViewModel
                        {
                            AppItem = nextPage.App,
                            PageItem = welralinPageItem,
                            Page = this.AppBase.Page,
                            ParentAppBase = this.AppBase,
                            Parameters = this.AppBase.Parameters,
                            Results = actionResults ?? new List<ActionReturnResult>(),
                            PreviousParameters = parameters,
                            PdfFields = this.AppBase.PdfFields,
                            IsAppMainPage = false
                        };

                        var pdfFields = await this.GetPdfFields();
                        // PDF fields from the current view model are merged with those returned by
                        // GetPdfFields.
                        additional.PdfFields = QuickAccess.MergePdfFields(this.AppBase.PdfFields, pdfFields);
                        CustomPage page = new CustomPage(this.Page, additional, true, this);
                        page.ViewModel.Parameters = pageParameters;
                        // The second argument is true only when the page's PageSize property
                        // converts to a positive integer.
                        NavigationManager.Instance.OpenPage(page, welralinPageItem?.PagePropeties?.PageSize?.PropertyValue?.ToInt() > 0);

                        break;
                    case PageType.List:
                        // List targets show a context menu built from the results and the selected
                        // row instead of opening a page directly.
                        await this.ShowContextMenu(welralinPageItem, actionResults, listItem, resultNumber);
                        break;
                    case PageType.QuickAccess:
                        // QuickAccess is the only branch that passes appBase, so it receives the
                        // page-code parameters when page code ran.
                        await this.GotoDetailsPage(nextPage, new List<ActionParameter>(), null, pageParameters, appBase);
                        break;
                    case PageType.Context:
                        // Context pages receive the request's parameters, including those merged
                        // from the caller's first result when page code ran.
                        await this.GotoDetailsPage(nextPage, actionResult.Parameters, null, pageParameters, null);
                        break;
                    default:
                        await this.GotoDetailsPage(nextPage, new List<ActionParameter>(), null, pageParameters, null);
                        break;
                }
                // False is returned after any navigation step, whether or not the page code
                // succeeded.
                return false;
            }

            // This point is reached only when nextPage is null, GotoNextPage is false, or App or
            // Page is missing.
            return true;
        }
    }
}
