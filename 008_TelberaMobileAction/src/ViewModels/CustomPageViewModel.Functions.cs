/*
 * Handles what happens on a custom page after a tool's action has run. GoToNextPage sends a
 * NextPage either to a named command (go back, refresh, same page, startup, app main, parent main,
 * open file, return values) or to OpenNextPage. On the same-page path it may redirect to another
 * page when a submit action condition matches, or merge the action's returned parameters into the
 * page's stored parameters and results. Helper methods merge parameter lists, run an attachment's
 * back-end action through CloudClient, check in attachments, refresh this page or a parent page,
 * and download and open a document. They share the view model's AppBase state and its IsLoading
 * flag.
 */
using Acr.UserDialogs;

using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Services;
using Telbera.MobileAction.Views;

using Microsoft.Identity.Client;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using Device = Xamarin.Forms.Device;
using ReturnType = Telbera.MobileAction.Code.ReturnType;
using System.Runtime.Serialization.Json;
using System.IO;
using CloudClient = Telbera.MobileAction.Code.CloudClient;

namespace Telbera.MobileAction.ViewModels
{
	public partial class CustomPageViewModel : RefreshableViewModel<object>
	{
		/// <summary>
		/// Returns true when the current page stays in place and false after jumping to the
		/// startup, app main or parent main page. A non-command page returns whatever OpenNextPage
		/// returns. A null NextPage, or one with GotoNextPage off, does nothing and returns true.
		/// </summary>
		async Task<bool> GoToNextPage(NextPage nextPage, CustomTool tool, string backEndLogic, bool listItem,
            int resultNumber, bool isActionButton, short dbOption, ActionRequest actionResult, List<ActionReturnResult> actionResponse, string declareType = null,
            List<ActionParameter> attachmentResults = null, bool verifySubmitActionConditions = true, string executionPanel = null)
        {
            if (nextPage != null && nextPage.GotoNextPage)
            {
                if (nextPage.IsCommand)
                {
                    // Command names are matched as exact, case-sensitive strings. An unknown
                    // command falls out of the switch and returns true.
                    switch (nextPage.NextPageName)
                    {
                        case "Go Back":
                            AppBase.Page.SendBackButtonPressed();
                            return true;
                        case "Refresh Page":
                            await RefreshSamePage();
                            return true;
                        case "Same Page":
                            // Text box, combo box and file attachment tools get no same-page
                            // handling here and just return true.
                            if (tool.Type != ToolType.TextBox
                                && tool.Type != ToolType.ComboBox
                                && tool.Type != ToolType.FileAttachment)
                            {
                                bool shouldGoToSamePage = true;
                                // Only buttons check submit action conditions. The first matching
                                // condition replaces the same-page refresh with a jump to that
                                // condition's app and page.
                                if (verifySubmitActionConditions && tool.Type == ToolType.Button)
                                {
                                    if (tool.CustomToolItem?.SubmitActionConditions != null)
                                    {
                                        if (tool.CustomToolItem?.SubmitActionConditions.Count > 0)
                                        {
                                            // Conditions are tested against the request parameters
                                            // first, then against the first returned result's
                                            // parameters, or an empty list if there is none.
                                            var actionResult2 = actionResponse?.Count > 0 ? actionResponse[0].ActionParameters : new List<ActionParameter>();
                                            foreach (var submitActionCondition in tool.CustomToolItem?.SubmitActionConditions)
                                            {
                                                if (VerifySubmitActionCondition(submitActionCondition, actionResult?.Parameters, actionResult2))
                                                {
                                                    shouldGoToSamePage = false;
                                                    var submitActionNextPage = new NextPage(submitActionCondition.AppName, submitActionCondition.ActionPage, AppBase.AppItem.AddoAppName, tool.CustomToolItem.IsFreshCopy);
                                                    // The nested call passes
                                                    // verifySubmitActionConditions as false, so the
                                                    // target page's handling cannot check conditions
                                                    // again and loop.
                                                    await GoToNextPage(submitActionNextPage, tool, backEndLogic, listItem, resultNumber, isActionButton, dbOption, actionResult, actionResponse, declareType, attachmentResults, false);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (nextPage.IsCommand)
                                {
                                    if (shouldGoToSamePage)
                                        GotoSamePage(actionResponse, tool, listItem, resultNumber, declareType, attachmentResults);
                                }
                                else
                                {
                                    object[] pageParameters = { tool, backEndLogic, listItem, resultNumber, isActionButton, dbOption };
                                    return await OpenNextPage(executionPanel, nextPage, actionResult, actionResponse, tool.CustomToolItem.RefreshAccessPage, listItem, resultNumber, pageParameters);
                                }
                            }
                            return true;
                        case "Startup Page":
                            NavigationManager.Instance.GotoFirstPage();
                            return false;
                        case "App Main":
                            NavigationManager.Instance.GotoAppPage();
                            return false;
                        case "Parent Main Page":
                            NavigationManager.Instance.GotoFirstPage(true);
                            return false;
                        case "Open File":
                            await ActionOpenFile(AppBase.Parameters);
                            return true;
                        case "Return Values":
                            if (tool.ParentViewModel != null)
                            {
                                // Request values and returned values are combined. Because the
                                // response list is the master, a returned value wins when both
                                // lists have the same field name.
                                var actionRequest = await GetActionRequest(dbOption, listItem, resultNumber);
                                var actionParameters = actionRequest != null ? actionRequest.Parameters : new List<ActionParameter>();
                                if (actionResponse?.Count > 0)
                                {
                                    actionParameters = MergeParameters(actionResponse[0].ActionParameters, actionParameters);
                                }

                                // The collected values are given to the parent view model's
                                // same-page update before leaving, so the parent shows them once
                                // the back press takes effect.
                                tool.ParentViewModel.SetSamePage(tool.ParentViewModel.IsListPage, tool.ParentViewModel.RowNumber, null,
                                    actionParameters, null);
                                AppBase.Page.SendBackButtonPressed();
                            }
                            return true;
                    }
                }
                else
                {
                    object[] pageParameters = { tool, backEndLogic, listItem, resultNumber, isActionButton, dbOption };
                    // IsLoading is set before the await so the loading state shows while the next
                    // page is being built.
                    IsLoading = true;
                    return await OpenNextPage(executionPanel, nextPage, actionResult, actionResponse, tool.CustomToolItem.RefreshAccessPage, listItem, resultNumber, pageParameters);
                }
            }

            return true;
        }

        /// <summary>
        /// A condition matches if any parameter with the condition's binding name passes
        /// QuickAccess.IsConditionMatch. Names are compared exactly. Request parameters are
        /// searched before results, and searching stops at the first hit. Null or empty lists give
        /// no match.
        /// </summary>
        private static bool VerifySubmitActionCondition(SubmitActionCondition submitActionCondition, List<ActionParameter> parameters, List<ActionParameter> results)
        {
            var conditionMatch = false;
            if (parameters?.Count > 0)
            {
                var actionParameters = parameters.Where(e => e.FieldName.Equals(submitActionCondition.Condition.BindingName));
                foreach (var parameter in actionParameters)
                {
                    conditionMatch = QuickAccess.IsConditionMatch(submitActionCondition.Condition, parameter.FieldValue);
                    if (conditionMatch)
                        break;
                }
            }

            if (!conditionMatch && results?.Count > 0)
            {
                var actionResults = results.Where(e => e.FieldName.Equals(submitActionCondition.Condition.BindingName));
                foreach (var result in actionResults)
                {
                    conditionMatch = QuickAccess.IsConditionMatch(submitActionCondition.Condition, result.FieldValue);
                    if (conditionMatch)
                        break;
                }
            }

            return conditionMatch;
        }

        /// <summary>
        /// Adds to masterList, in place, every entry of secondList whose trimmed field name is not
        /// already there, and returns that same list. For example, master [" ID"] and second ["ID",
        /// "QTY"] give [" ID", "QTY"]. The match is case-sensitive.
        /// </summary>
        private static List<ActionParameter> MergeParameters(List<ActionParameter> masterList, List<ActionParameter> secondList)
        {
            foreach (var lst in secondList)
            {
                if (!masterList.Any(e => e.FieldName.Trim().Equals(lst.FieldName.Trim())))
                {
                    masterList.Add(lst);
                }
            }

            return masterList;
        }

        /// <summary>
        /// Only runs when the attachment has back-end logic code and Execute is set. It posts a new
        /// request that reuses the incoming parameters with the attachment's code and DbOption. It
        /// returns the first result's parameters, or an empty list if nothing ran or nothing came
        /// back. Reassigning actionResult does not change the caller's object.
        /// </summary>
        private static async Task<List<ActionParameter>> ExecuteAttachmentScript(AttachmentSupport attachmentSupport, ActionRequest actionResult)
		{
			if (!string.IsNullOrEmpty(attachmentSupport?.BackEndLogicCode) &&
				attachmentSupport.Execute)
			{
				actionResult = new ActionRequest
				{
					ActionCode = attachmentSupport.BackEndLogicCode,
                    HttpMethod = HttpPost.POST.ToString(),
					DbOption = attachmentSupport.DbOption,
					Parameters = actionResult.Parameters
				};
                var actionResponse = await CloudClient.Instance.GetActionResponse(actionResult);
				if (actionResponse?.Results != null && actionResponse.Results.Count > 0)
				{
					return actionResponse.Results[0].ActionParameters;
				}
			}
			return new List<ActionParameter>();
		}

		/// <summary>
		/// Three outcomes: Validated when every file was checked in, after which the matching file
		/// attachment tool's items are cleared; NotValidated when any check-in failed;
		/// OperationCompleted when there were no files to upload.
		/// </summary>
		private async Task<ReturnType> UploadAttachment(AttachmentSupport attachmentSupport,
			List<ActionParameter> inputParamenters, List<ActionParameter> results)
		{
			if (attachmentSupport.FileAttachments?.Count > 0)
			{
				var isFileAdded = true;
				foreach (var attachment in attachmentSupport.FileAttachments)
				{
					// isFileAdded stays true only if every file's check-in succeeds, so any
					// failure decides the outcome below.
					isFileAdded &= await CheckInNewDocument(attachmentSupport.ToolProperty, attachment,
						attachmentSupport.AttachmentDetails, attachmentSupport.LuName,
						GetKeyRef(inputParamenters, results, attachmentSupport.KeyRef), attachmentSupport.GroupId, inputParamenters, results);
				}
				// Attachments are cleared only on full success, so after a failure the files stay
				// on the tool and can be sent again.
				if (isFileAdded)
				{
					GetToolFromRows(attachmentSupport.ToolProperty.ToolName, ToolType.FileAttachment)?.CustomToolItem
						?.RemoveAttachmentAll();
					return ReturnType.Validated;
				}
				return ReturnType.NotValidated;
			}

			return ReturnType.OperationCompleted;
		}

		/// <summary>
		/// Only overwrites values. A destination entry whose declared variable equals a source
		/// field name, ignoring case, takes the source value. Only the first such entry is updated,
		/// and source entries with no match are dropped rather than added.
		/// </summary>
		private static void MergeActionParameters(List<ActionParameter> source, List<ActionParameter> destination)
		{
			if (destination != null && source != null)
			{
				foreach (var sourceParameter in source)
				{
					var param = destination.FirstOrDefault(i => i.DecalreVariable.Equals(sourceParameter.FieldName, StringComparison.OrdinalIgnoreCase));
					if (param != null)
					{
						param.FieldValue = sourceParameter.FieldValue;
					}
				}
			}
		}

		/// <summary>
		/// Used after a button whose configuration asks to refresh the previous page. If the parent
		/// is itself a child element with its own parent, the grandparent page is refreshed
		/// instead.
		/// </summary>
		private async Task RefreshPreviousPage(CustomTool tool)
		{
			if (tool.Type == ToolType.Button)
			{
				var toolConfig = (AddoButtonTool)tool.ToolProperties;
				if (toolConfig != null)
				{
					if (toolConfig.RefreshPreviousPage && AppBase.ParentAppBase != null)
					{
						// The old loading state is saved so IsLoading is cleared again only if it
						// was off before this refresh started.
						var isLoadingVisible = IsLoading;
						IsLoading = true;
						var isResultPage = AppBase.ParentAppBase.PageItem.AddoPageType == PageType.ActionResult;
                        if (AppBase.ParentAppBase?.IsChildElement == true && AppBase.ParentAppBase.ParentAppBase != null)
                        {
                            isResultPage = AppBase.ParentAppBase.ParentAppBase.PageItem.AddoPageType == PageType.ActionResult;
							await AppBase.ParentAppBase.ParentAppBase.CustomPageItem.RefreshPage(AppBase.Page, AppBase.ParentAppBase.ParentAppBase, isResultPage, true);
                        }
                        else
                        {
							await AppBase.ParentAppBase.CustomPageItem.RefreshPage(AppBase.Page, AppBase.ParentAppBase, isResultPage, true);
                        }
						if (!isLoadingVisible)
						{
							IsLoading = false;
						}
						// Restores the previous page's saved scroll position. Whether the app runs
						// on iOS is passed as the second argument.
						Page.ScrollTo(NavigationManager.Instance.GetPreviousPageScrollPosition(), Device.RuntimePlatform == Device.iOS);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing for a null or empty list. Each document field takes the value of the first
		/// parameter with that exact name, or null if there is none.
		/// </summary>
		private static async Task ActionOpenFile(IReadOnlyCollection<ActionParameter> parameters)
		{
			if (parameters != null && parameters.Count > 0)
			{
				string GetFieldValue(string fieldName) =>
					parameters.Where(i => i.FieldName.Equals(fieldName)).Select(i => i.FieldValue).FirstOrDefault();

				var docNo = GetFieldValue("DOC_NO");
				var docSheet = GetFieldValue("DOC_SHEET");
				var docRev = GetFieldValue("DOC_REV");
				var docClass = GetFieldValue("DOC_CLASS");
				var fileName = GetFieldValue("FILE_NAME");
				var docType = GetFieldValue("DOC_TYPE");

				try
				{
					var attachmentRequest = new Telbera.Cloud.Apps.IxlaLix.Client.Portable.Attachment
					{
						DOC_NO = docNo,
						DOC_SHEET = docSheet,
						DOC_REV = docRev,
						DOC_CLASS = docClass,
						DOC_TYPE = docType,
						COPY_FILE_NAME = fileName
					};
					var attachmentData = await CloudClient.Instance.GetAttachmentData(attachmentRequest);
					// The attachment data arrives as a base64 string, which is decoded to bytes
					// before it is saved and opened under the document's file name.
					var fileData = Convert.FromBase64String(attachmentData.FileData);
					SaveFileAsAndOpen(new Telbera.MobileAction.Models.Attachment(fileName, fileData), fileName, false);
					// Success and failure are both logged through CrashesService with the
					// connection info. Only the exception and the final flag differ.
					CrashesService.TrackInfo(null, CloudClient.Instance.ConnectionInfo.ToDictionary(), null, null, null, null, false);
				}
				catch (Exception ex)
				{
					CrashesService.TrackInfo(ex, CloudClient.Instance.ConnectionInfo.ToDictionary(), null, null, null, null, true);
					// A failed download or decode shows a short toast naming the file and does not
					// throw to the caller.
					var message = string.Format(Resources.OpeningFileFailed, fileName);
					UserDialogs.Instance.Toast(message);
				}
			}
		}

        /// <summary>
        /// Reloads the current page, telling RefreshPage whether it is an action result page, and
        /// shows the loading state while it runs.
        /// </summary>
        public async Task RefreshSamePage()
        {
            var  isResultPage = AppBase.PageItem.AddoPageType == PageType.ActionResult;
            IsLoading = true;
            await AppBase.CustomPageItem.RefreshPage(Page, AppBase, isResultPage);
            IsLoading = false;
        }

		/// <summary>
		/// A null result list is treated as empty. The first result's values are written into
		/// matching page parameters through MergeActionParameters.
		/// </summary>
		private void GotoSamePage(List<ActionReturnResult> actionResults, CustomTool tool, bool listItem, int resultNumber,
			string declareType, List<ActionParameter> attachmentResults)
		{
			actionResults = actionResults ?? new List<ActionReturnResult>();
			if (actionResults.Count > 0)
			{
				MergeActionParameters(actionResults[0].ActionParameters, AppBase.Parameters);
			}
			// In a list, only the row at resultNumber is updated, and only when results came back
			// and the row exists. Otherwise the row data stays as it is, but the text is still
			// cleared and the same-page update still runs.
			if (listItem)
			{
				if (actionResults.Count > 0)
				{
					if (AppBase.Results.Count > resultNumber)
					{
						var results = AppBase.Results[resultNumber];
						var parameters = actionResults[0].ActionParameters;
						for (var i = 0; i < results.ActionParameters.Count; i++)
						{
							for (var j = 0; j < parameters.Count; j++)
							{
								// InputList rows match on their declared variable; other types
								// match on field name. Setting j to parameters.Count ends the
								// inner loop after the first match.
								if (declareType == ActionTypes.InputList.ToString())
								{
									if (results.ActionParameters[i].DecalreVariable == parameters[j].FieldName)
									{
										var actionParameter = results.ActionParameters[i];
										actionParameter.FieldValue = parameters[j].FieldValue;
										results.ActionParameters[i] = actionParameter;
										j = parameters.Count;
									}
								}
								else
								{
									if (results.ActionParameters[i].FieldName == parameters[j].FieldName)
									{
										var actionParameter = results.ActionParameters[i];
										actionParameter.FieldValue = parameters[j].FieldValue;
										results.ActionParameters[i] = actionParameter;
										j = parameters.Count;
									}
								}
							}
						}
						// Returned parameters whose field name is not in the row yet are appended.
						// For example, row [A=1] and result [A=2, B=5] become [A=2, B=5].
						foreach (var para in parameters)
						{
							if (!results.ActionParameters.Any(e => e.FieldName.Equals(para.FieldName)))
							{
								results.ActionParameters.Add(para);
							}
						}

						AppBase.Results[resultNumber] = results;
						BindListValues(resultNumber, AppBase.Parameters, attachmentResults);
					}
				}
			}
			else
			{
				// Outside a list, the whole result list is handed to AppBase.AddResults.
				AppBase.AddResults(actionResults);
			}

			ClearText(tool);
			SetSamePage(listItem, resultNumber, tool?.ClearTextTools, null, attachmentResults);
		}

		/// <summary>
		/// Builds the risk element page's rows before opening it, so the returned row is ready to
		/// use.
		/// </summary>
		public async void ShowEvaluationElement(CustomTool customTool)
		{
			var page = new RiskElementPage(Page, customTool, this);
			var row = await page.SetRows(Page);
			NavigationManager.Instance.OpenPage(page, true);

			if (customTool.Type == ToolType.EvaluationChecklist)
			{
				var toolConfig = (AddoRiskEvaluationTool)customTool.ToolProperties;
				if (customTool.CustomToolItem != null)
				{
					// For a checklist with evaluation type None and no risk controls selected yet,
					// the category chooser for the first column opens straight away.
					if (toolConfig.EvaluationType == AutoFillTool.None.ToString())
					{
						if (customTool.CustomToolItem.SelectedRiskControls == null || !customTool.CustomToolItem.SelectedRiskControls.Any())
						{
							row.ViewModel.ChooseRiskCategoryItem(null, row.Columns[0]);
						}
					}
				}
			}
		}

		public event EvaluationSet OnEvaluationSet;
	}
}
