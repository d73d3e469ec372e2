/*
 * Looks up stored back-end logic text in the app configuration database, attaches it to form
 * tools, and reorders apps by their sort position. GetBackLogicCode turns an actionable tool into
 * its concrete type and replaces each logic field, which holds a lookup code on input, with the
 * text that GetBackEndLogic finds for that code. Each lookup opens its own database context from
 * ConnectionString and resets ErrorMessage first. Most lookups store an exception message in
 * ErrorMessage and return an empty result rather than throwing. UpdateAppSorting changes the
 * AddoAppsSort values of two apps and saves both changes together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using Telbera.Cloud.General.Models.DB;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public partial class CustomAppManager : IDbManager
    {
        #region Utility

        /// <summary>
        /// Returns one more than the highest AddoColumnId, or 1 when the table is empty. For
        /// example, existing ids 3 and 7 give 8. Nothing here reserves the returned id.
        /// </summary>
        static long GetNextColumnId(DBAddoAppConfigEntities db)
        {
            var cols = db.AddoColumns.Select(w => new { maxId = w.AddoColumnId });
            // The Any check is needed because Max over an empty sequence of a non-nullable value
            // throws instead of returning 0.
            var num = cols.Any() ? cols.Max(e => e.maxId) : 0;
            return num + 1;
        }

        /// <summary>
        /// Matches the enum's name against ToolTypeCode, so ToolType.AddoButton matches the code
        /// "AddoButton". If no row matches, FirstOrDefault returns 0.
        /// </summary>
        static int GetToolTypeId(DBAddoAppConfigEntities db, ToolType toolType)
        {
            return db.AddoToolTypes.Where(type => type.ToolTypeCode == toolType.ToString()).Select(i => i.ToolTypeId).FirstOrDefault();
        }

        #endregion

        #region Server side logic



        /// <summary>
        /// Tool types that QuickAccess.IsActionableTool rejects are returned unchanged. Otherwise
        /// the tool becomes its concrete type, and each logic field is overwritten with text looked
        /// up by its current value. On return these fields hold logic text instead of a code, so
        /// passing the result in again would look up the text as if it were a code.
        /// </summary>
        private IAddoTool GetBackLogicCode(IAddoTool tool, ToolType toolType)
        {
            if (QuickAccess.IsActionableTool(toolType))
            {
                // An actionable type with no case here drops out of the switch, and the original
                // tool is returned without any lookup.
                switch (toolType)
                {
                    case ToolType.AddoButton:
                        // Button
                        var btn = tool.ToAddoTool<AddoButtonTool>();
                        btn.BackEndLogic = GetBackEndLogic(btn.BackEndLogic);
                        return btn;
                    case ToolType.AddoListButton:
                        // List Button
                        var btnList = tool.ToAddoTool<AddoListButtonTool>();
                        btnList.BackEndLogic = GetBackEndLogic(btnList.BackEndLogic);
                        return btnList;
                    case ToolType.AddoSearchBox:
                        // Search Box
                        var searchBox = tool.ToAddoTool<AddoSearchBoxTool>();
                        searchBox.BackEndLogic = GetBackEndLogic(searchBox.BackEndLogic);
                        return searchBox;
                    case ToolType.AddoSearchBox2:
                        // Search Box 2
                        var searchBox2 = tool.ToAddoTool<AddoSearchBox2Tool>();
                        searchBox2.BackEndLogic = GetBackEndLogic(searchBox2.BackEndLogic);
                        return searchBox2;
                    case ToolType.AddoSearchBar:
                        // Search Bar
                        var searchBar = tool.ToAddoTool<AddoSearchBarTool>();
                        searchBar.BackEndLogic = GetBackEndLogic(searchBar.BackEndLogic);
                        return searchBar;
                    case ToolType.AddoComboBox:
                        // Combo Box
                        var comboBox = tool.ToAddoTool<AddoComboBoxTool>();
                        comboBox.BackEndLogic = GetBackEndLogic(comboBox.BackEndLogic);
                        return comboBox;
                    case ToolType.AddoYesNoOption:
                        // Yes No Option
                        var yesNoBox = tool.ToAddoTool<AddoYesNoOptionTool>();
                        yesNoBox.BackEndLogic = GetBackEndLogic(yesNoBox.BackEndLogic);
                        return yesNoBox;
                    case ToolType.AddoCheckBox:
                        // Check Box
                        var checkBox = tool.ToAddoTool<AddoCheckBoxTool>();
                        checkBox.BackEndLogic = GetBackEndLogic(checkBox.BackEndLogic);
                        return checkBox;
                    case ToolType.AddoSwitch:
                        // Switch
                        var switchBox = tool.ToAddoTool<AddoSwitchTool>();
                        switchBox.BackEndLogic = GetBackEndLogic(switchBox.BackEndLogic);
                        return switchBox;
                    case ToolType.AddoRiskQuestion:
                        // Risk Question
                        var riskBox = tool.ToAddoTool<AddoRiskQuestionTool>();
                        riskBox.BackEndLogic = GetBackEndLogic(riskBox.BackEndLogic);
                        return riskBox;
                    case ToolType.AddoLabel:
                        var labelBox = tool.ToAddoTool<AddoLabelTool>();
                        labelBox.BackEndLogic = GetBackEndLogic(labelBox.BackEndLogic);
                        return labelBox;
                    case ToolType.AddoDetailLabel:
                        var detailLabelBox = tool.ToAddoTool<AddoDetailLabelTool>();
                        detailLabelBox.BackEndLogic = GetBackEndLogic(detailLabelBox.BackEndLogic);
                        return detailLabelBox;
                    case ToolType.AddoHiddenLabel:
                        var hiddenLabelBox = tool.ToAddoTool<AddoHiddenLabelTool>();
                        hiddenLabelBox.BackEndLogic = GetBackEndLogic(hiddenLabelBox.BackEndLogic);
                        return hiddenLabelBox;
                    case ToolType.AddoInfoLabel:
                        var infoLabelBox = tool.ToAddoTool<AddoInfoLabelTool>();
                        infoLabelBox.BackEndLogic = GetBackEndLogic(infoLabelBox.BackEndLogic);
                        return infoLabelBox;
                    // The PDF button has two logic fields, one used before and one after, and each
                    // is resolved on its own.
                    case ToolType.AddoPdfButton:
                        var pdfBox = tool.ToAddoTool<AddoPdfButtonTool>();
                        pdfBox.BackEndLogic = GetBackEndLogic(pdfBox.BackEndLogic);
                        pdfBox.BackEndLogicAfter = GetBackEndLogic(pdfBox.BackEndLogicAfter);
                        return pdfBox;
                    case ToolType.AddoAttachment:
                        var attachmentBox = tool.ToAddoTool<AddoAttachmentTool>();
                        attachmentBox.BackEndLogic = GetBackEndLogic(attachmentBox.BackEndLogic);
                        return attachmentBox;
                    case ToolType.AddoAutoFillePanel:
                        var autoFilleBox = tool.ToAddoTool<AddoAutoFillePanelTool>();
                        autoFilleBox.BackEndLogic = GetBackEndLogic(autoFilleBox.BackEndLogic);
                        return autoFilleBox;
                    case ToolType.AddoFileDownload:
                        var fileDownLoadBox = tool.ToAddoTool<AddoFileDownloadTool>();
                        fileDownLoadBox.BackEndLogic = GetBackEndLogic(fileDownLoadBox.BackEndLogic);
                        return fileDownLoadBox;
                    case ToolType.AddoScanner:
                        var scannerBox = tool.ToAddoTool<AddoScannerTool>();
                        scannerBox.BackEndLogic = GetBackEndLogic(scannerBox.BackEndLogic);
                        return scannerBox;
                    case ToolType.AddoFolderButton:
                        var folderBox = tool.ToAddoTool<AddoFolderButtonTool>();
                        folderBox.BackEndLogic = GetBackEndLogic(folderBox.BackEndLogic);
                        return folderBox;
                    case ToolType.AddoFileButton:
                        var fileButtonBox = tool.ToAddoTool<AddoFileButtonTool>();
                        fileButtonBox.BackEndLogic = GetBackEndLogic(fileButtonBox.BackEndLogic);
                        return fileButtonBox;
                    case ToolType.AddoDocBoxPanel:
                        var docButtonBox = tool.ToAddoTool<AddoDoxBoxPanelTool>();
                        docButtonBox.BackEndLogic = GetBackEndLogic(docButtonBox.BackEndLogic);
                        return docButtonBox;
                    case ToolType.AddoFileUpload:
                        var fileUploadBox = tool.ToAddoTool<AddoFileUploadTool>();
                        fileUploadBox.BackEndLogic = GetBackEndLogic(fileUploadBox.BackEndLogic);
                        return fileUploadBox;
                    case ToolType.AddoImageButton:
                        var imageButtonBox = tool.ToAddoTool<AddoImageButtonTool>();
                        imageButtonBox.BackEndLogic = GetBackEndLogic(imageButtonBox.BackEndLogic);
                        return imageButtonBox;
                    case ToolType.AddoFileExplorerPanel:
                        var fileExplorerPanelTool = tool.ToAddoTool<AddoFileExplorerPanelTool>();
                        fileExplorerPanelTool.BackEndLogic = GetBackEndLogic(fileExplorerPanelTool.BackEndLogic);
                        return fileExplorerPanelTool;
                    // This tool has three logic fields, so it takes three lookups, each opening
                    // its own connection. Each lookup also resets ErrorMessage, so an error from
                    // an earlier field can be wiped out by a later lookup that succeeds.
                    case ToolType.AddoActionDetailLabel:
                        var actionDetailTool = tool.ToAddoTool<AddoActionDetailLabelTool>();
                        actionDetailTool.BackEndLogic = GetBackEndLogic(actionDetailTool.BackEndLogic);
                        actionDetailTool.ClickLogic = GetBackEndLogic(actionDetailTool.ClickLogic);
                        actionDetailTool.LongClickLogic = GetBackEndLogic(actionDetailTool.LongClickLogic);
                        return actionDetailTool;
                }
            }
            return tool;
        }

        /// <summary>
        /// A null or empty code returns an empty string without touching the database, and so does
        /// a code with no row. Only EntityException is caught. Any other exception reaches the
        /// caller.
        /// </summary>
        public string GetBackEndLogic(string backEndCode)
        {
            var logic = string.Empty;
            ErrorMessage = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(backEndCode))
                {
                    using (var db = new DBAddoAppConfigEntities(ConnectionString))
                    {
                        var backEndLogic = db.AddoToolLogics.Where(i => i.BackEndCode == backEndCode)
                            .Select(i => i.BackEndLogic).FirstOrDefault();
                        // Stored logic is passed through QuickAccess.GetOrginalLogicSql before it
                        // is returned, so callers never see the raw stored form.
                        logic = backEndLogic != null ? QuickAccess.GetOrginalLogicSql(backEndLogic) : string.Empty;
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return logic;
        }

        /// <summary>
        /// Does the same lookup as GetBackEndLogic but catches every exception type. On failure it
        /// returns an empty string, with the message in ErrorMessage.
        /// </summary>
        public string GetBackEndLogicClient(string backEndCode)
        {
            ErrorMessage = string.Empty;
            var logic = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(backEndCode))
                {
                    using (var db = new DBAddoAppConfigEntities(ConnectionString))
                    {
                        var backLogic = db.AddoToolLogics.Where(i => i.BackEndCode == backEndCode)
                            .Select(i => i.BackEndLogic)
                            .FirstOrDefault();
                        logic = backLogic != null ? QuickAccess.GetOrginalLogicSql(backLogic) : string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return logic;
        }

        /// <summary>
        /// Same tool-logic lookup, but on failure it also records the inner exception's message.
        /// </summary>
        public string GetBackEndLogicSql(string backEndCode)
        {
            ErrorMessage = string.Empty;
            var logic = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(backEndCode))
                {
                    using (var db = new DBAddoAppConfigEntities(ConnectionString))
                    {
                        var backLogic = db.AddoToolLogics.Where(i => i.BackEndCode == backEndCode).Select(i => i.BackEndLogic)
                            .FirstOrDefault();
                        logic = backLogic != null ? QuickAccess.GetOrginalLogicSql(backLogic) : string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                // InnerExceptionMessage is set only here and is not cleared at the start, so after
                // a successful call it can still hold the message from an earlier failure.
                InnerExceptionMessage = e.InnerException?.Message;
            }
            return logic;
        }

        /// <summary>
        /// Resolves page-level logic from AddoPageLogics instead of tool logic. The empty-code,
        /// missing-row and error handling match GetBackEndLogicSql.
        /// </summary>
        public string GetPageBackEndLogicSql(string backEndCode)
        {
            ErrorMessage = string.Empty;
            var logic = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(backEndCode))
                {
                    using (var db = new DBAddoAppConfigEntities(ConnectionString))
                    {
                        var backLogic = db.AddoPageLogics.Where(i => i.BackEndCode == backEndCode).Select(i => i.BackEndLogic)
                            .FirstOrDefault();
                        logic = backLogic != null ? QuickAccess.GetOrginalLogicSql(backLogic) : string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                InnerExceptionMessage = e.InnerException?.Message;
            }

            return logic;
        }

        /// <summary>
        /// Unlike the other lookups, this one has no try/catch, so database errors reach the
        /// caller, and ErrorMessage is left untouched. The text is returned trimmed but without
        /// GetOrginalLogicSql conversion. A null or empty code, or no match, gives an
        /// AddoBackEndItem with default values.
        /// </summary>
        public AddoBackEndItem GetPageBackEndLogic(string backEndCode)
        {

            if (!string.IsNullOrEmpty(backEndCode))
            {
                using (var db = new DBAddoAppConfigEntities(ConnectionString))
                {
                    // The stored code is trimmed inside the query but the argument is not. A
                    // stored "P1 " matches "P1", while an argument of " P1" matches nothing.
                    var backLogic = db.AddoPageLogics.FirstOrDefault(backEnd => backEnd.BackEndCode.Trim() == backEndCode);
                    if (backLogic != null)
                    {
                        return new AddoBackEndItem()
                        {
                            BackEndCode = backLogic.BackEndCode.SafeTrim(),
                            BackEndLogic = backLogic.BackEndLogic.SafeTrim(),
                        };
                    }
                }
            }
            return new AddoBackEndItem();
        }

        /// <summary>
        /// Collects every tool-logic row attached to one column. With getOrignal true the logic
        /// goes through GetOrginalLogicSql. With false it is returned exactly as stored, not
        /// trimmed. If an error occurs, the list may be empty and ErrorMessage holds the message.
        /// </summary>
        public List<AddoBackEndItem> GetBackEndLogicList(long colId, bool getOrignal = true)
        {
            var backendLogics = new List<AddoBackEndItem>();
            ErrorMessage = string.Empty;
            try
            {
                using (var db = new DBAddoAppConfigEntities(ConnectionString))
                {
                    // ToList runs the query before the projection, so SafeTrim and
                    // GetOrginalLogicSql run in memory and do not have to be translated to SQL.
                    var frontEndCodes = db.AddoToolLogics.Where(i => i.AddoColumnId == colId).ToList();
                    backendLogics.AddRange(from backendLogic in frontEndCodes
                                           select new AddoBackEndItem()
                                           {
                                               BackEndCode = backendLogic.BackEndCode.SafeTrim(),
                                               BackEndLogic =
                                   getOrignal
                                       ? QuickAccess.GetOrginalLogicSql(backendLogic.BackEndLogic)
                                       : backendLogic.BackEndLogic
                                           });
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
            return backendLogics;
        }

        #endregion

        /// <summary>
        /// Moves an app's AddoAppsSort by upDownStatus and shifts the app that held the target
        /// position by one step the opposite way. For example, with 5 apps and the app at position
        /// 3, upDownStatus 1 gives a target of 4. The app at 4 becomes 3 and this app becomes 4.
        /// Only EntityException is caught. An OverflowException from Convert.ToInt16 would reach
        /// the caller.
        /// </summary>
        public ReturnValue UpdateAppSorting(int appId, int upDownStatus)
        {
            ErrorMessage = string.Empty;
            ReturnValue returnValue;
            try
            {
                using (var db = new DBAddoAppConfigEntities(ConnectionString))
                {
                    // An appId of 0 or below is rejected before any query runs.
                    if (appId > 0)
                    {
                        // The total app count is taken as the highest valid position, which
                        // assumes sort values run from 1 to the count.
                        var totalCount = db.AddoApps.Count();
                        var appDetail = db.AddoApps.FirstOrDefault(e => e.AddoAppId == appId);
                        if (appDetail != null)
                        {
                            var countValue = appDetail.AddoAppsSort;
                            if (upDownStatus > 0)
                            {
                                var countedvalue = countValue + upDownStatus;
                                // A target past the last position returns a failure straight away,
                                // and nothing is saved.
                                if (countedvalue <= totalCount)
                                {
                                    var prevAppDetail = db.AddoApps.FirstOrDefault(e => e.AddoAppsSort == countedvalue);
                                    // If no app holds the target position, neither app changes,
                                    // but the method still saves and reports success.
                                    if (prevAppDetail != null)
                                    {
                                        var count = prevAppDetail.AddoAppsSort;
                                        // AddoAppsSort is a short, and the arithmetic is done as
                                        // int, so it is converted back with Convert.ToInt16.
                                        prevAppDetail.AddoAppsSort = Convert.ToInt16(count - 1);
                                        appDetail.AddoAppsSort = Convert.ToInt16(countedvalue);
                                    }
                                }
                                else
                                {
                                    return new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Application Details" };
                                }
                            }
                            // For a negative upDownStatus the target must stay at 1 or above. A
                            // status of 0 matches neither branch, so SaveChanges runs with no
                            // changes and success is returned.
                            if (upDownStatus < 0)
                            {
                                var countedvalue = countValue + upDownStatus;
                                if (countedvalue > 0)
                                {
                                    var nextAppDetail = db.AddoApps.FirstOrDefault(e => e.AddoAppsSort == countedvalue);
                                    if (nextAppDetail != null)
                                    {
                                        var count = nextAppDetail.AddoAppsSort;
                                        // The app that held the target position moves down one
                                        // place to make room, which mirrors the increase case
                                        // above.
                                        nextAppDetail.AddoAppsSort = Convert.ToInt16(count + 1);
                                        appDetail.AddoAppsSort = Convert.ToInt16(countedvalue);
                                    }
                                }
                                else
                                {
                                    return new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Application Details" };
                                }
                            }
                            // Both changed rows are written in this one SaveChanges call, so
                            // either both positions change or neither does.
                            db.SaveChanges();
                            returnValue = new ReturnValue() { IsSuccess = true };
                             }
                        else
                        {
                            returnValue = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Application Details" };
                        }
                    }
                    else
                    {
                        returnValue = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Application Details" };
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
                returnValue = new ReturnValue() { IsSuccess = false, ErrorMessage = ex.Message };
            }
            return returnValue;
        }

        // Library Text

        public string GetLibraryTextBackEndLogicSql(string backEndCode)
        {
            // Looks up library-text logic in EVALUATION_TAB, using the code as the text form of
            // EVALUATION_ID. The empty-code, missing-row and error handling match
            // GetBackEndLogicSql.
            ErrorMessage = string.Empty;
            var logic = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(backEndCode))
                {
                    using (var db = new DBAddoAppConfigEntities(ConnectionString))
                    {
                        // The id is converted to a string inside the query, so matching is by
                        // exact text. "42" matches id 42, but "042" or " 42" does not.
                        var backLogic = db.EVALUATION_TAB.Where(i => i.EVALUATION_ID.ToString() == backEndCode).Select(i => i.BackEndLogic)
                            .FirstOrDefault();
                        // As with the other lookups, the stored text is converted with
                        // GetOrginalLogicSql, and a missing row gives an empty string.
                        logic = backLogic != null ? QuickAccess.GetOrginalLogicSql(backLogic) : string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                InnerExceptionMessage = e.InnerException?.Message;
            }
            return logic;
        }

    }
}
