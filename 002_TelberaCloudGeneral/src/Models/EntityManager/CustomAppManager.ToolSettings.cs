/*
 * Turns a tool's stored JSON property string into a typed tool object and fills in defaults for
 * settings the JSON leaves out. GetAddoTool picks a concrete Welralin tool class from the ToolType
 * value and deserializes the UTF-8 bytes of the string with DataContractJsonSerializer. For many
 * tool types it then passes the result through GetBackLogicCode. Search, search bar and combo box
 * tools get paging defaults, buttons and attachments get a ShowMessageBox default, and every
 * result finally goes through CheckRequired for a Visibility default. Each default is decided by a
 * plain substring search of the raw JSON text for the property name, not by inspecting the
 * deserialized object.
 */
using System;
using System.Linq;
using System.Text;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Collection.Forms;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public partial class CustomAppManager : IDbManager
    {

        /// <summary>
        /// Returns the deserialized tool for prop with defaults applied. Any ToolType without its
        /// own case below falls to the default branch and is read as a WelralinBlankPanelTool. A
        /// null prop makes Encoding.UTF8.GetBytes throw ArgumentNullException. JSON that does not
        /// fit the chosen type makes ReadObject throw a SerializationException. Neither exception
        /// is caught here, so both reach the caller.
        /// </summary>
        public IWelralinTool GetAddoTool(DBWelralinAppConfigEntities db, ToolType toolType, string prop)
        {
            // Every branch, including default, assigns aTool, so it is definitely set when the
            // switch ends.
            IWelralinTool aTool;
            // Each branch replaces this stream with one over the UTF-8 bytes of prop, and that
            // replacement is the stream closed after the switch.
            MemoryStream stream1 = new MemoryStream();
            stream1.Position = 0;
            // Each case follows the same three steps: build a serializer for the concrete type,
            // wrap prop's UTF-8 bytes in a memory stream, and cast the ReadObject result to that
            // type. The cases differ only in what runs after deserialization.
            switch (toolType)
            {
                // Text boxes are only deserialized; they get neither GetBackLogicCode nor any
                // default besides the Visibility one applied at the end.
                case ToolType.AddoTextBox:
                    // A serializer is built per call and bound to one concrete type, which fixes
                    // the class that ReadObject creates and makes the cast on the next lines
                    // succeed.
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(WelralinTextBoxTool));
                    // A MemoryStream built over a byte array starts at position 0, so ReadObject
                    // reads the whole JSON text from its beginning.
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    // Members absent from the JSON are not set by the serializer. This is why some
                    // branches below fill in defaults when a property name is missing from the raw
                    // text.
                    aTool = (WelralinTextBoxTool)ser.ReadObject(stream1);
                    break;
                case ToolType.AddoSearchBox:
                    DataContractJsonSerializer ser1 = new DataContractJsonSerializer(typeof(WelralinSearchBoxTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSearchBoxTool)ser1.ReadObject(stream1);
                    // GetBackLogicCode receives the tool and its ToolType, and the tool it returns
                    // replaces aTool. The paging defaults below therefore act on that returned
                    // object, not on the one ReadObject produced.
                    aTool = GetBackLogicCode(aTool, toolType);

                    // IsPagingSupport only reports whether the text DisablePaging occurs in prop.
                    // When it does not, all three paging settings are treated as never configured.
                    // Example: a prop of {"Name":"s"} ends with DisablePaging false, PageSize 20
                    // and MaxPage 5. A prop of {"DisablePaging":true,"PageSize":50} skips this
                    // block entirely, so PageSize stays 50 and MaxPage stays at whatever the
                    // serializer left, even though it was absent.
                    if (!IsPagingSupport(prop))
                    {
                        // ToAddoTool is given aTool with AddoSearchBoxTool as the target type. The
                        // object it returns is the one whose paging fields are set, and it becomes
                        // aTool.
                        var searchBoxTool = AddoToolTypeSet.ToAddoTool<AddoSearchBoxTool>(aTool);
                        searchBoxTool.DisablePaging = false;
                        searchBoxTool.PageSize = 20;
                        searchBoxTool.MaxPage = 5;
                        aTool = searchBoxTool;
                    }
                    break;
                // Same handling as AddoSearchBox: WelralinSearchBox2Tool is read from the JSON,
                // and AddoSearchBox2Tool is used for the paging defaults.
                case ToolType.AddoSearchBox2:
                    DataContractJsonSerializer ser17 = new DataContractJsonSerializer(typeof(WelralinSearchBox2Tool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSearchBox2Tool)ser17.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    // The same DisablePaging text test decides here, with the same values 20 and 5
                    // as the other search tools.
                    if (!IsPagingSupport(prop))
                    {
                        var searchBoxTool = AddoToolTypeSet.ToAddoTool<AddoSearchBox2Tool>(aTool);
                        searchBoxTool.DisablePaging = false;
                        searchBoxTool.PageSize = 20;
                        searchBoxTool.MaxPage = 5;
                        aTool = searchBoxTool;
                    }
                    break;
                // The search bar follows the search box pattern. GetBackLogicCode runs first, then
                // paging defaults are applied through AddoSearchBarTool when DisablePaging is not
                // in the text.
                case ToolType.AddoSearchBar:
                    DataContractJsonSerializer ser13 = new DataContractJsonSerializer(typeof(WelralinSearchBarTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSearchBarTool)ser13.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);

                    if (!IsPagingSupport(prop))
                    {
                        var searchBoxTool = AddoToolTypeSet.ToAddoTool<AddoSearchBarTool>(aTool);
                        searchBoxTool.DisablePaging = false;
                        searchBoxTool.PageSize = 20;
                        searchBoxTool.MaxPage = 5;
                        aTool = searchBoxTool;
                    }
                    break;
                // The search header is only deserialized, with no GetBackLogicCode pass and no
                // paging defaults.
                case ToolType.AddoSearchHeader:
                    DataContractJsonSerializer ser21 = new DataContractJsonSerializer(typeof(WelralinSearchHeaderTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSearchHeaderTool)ser21.ReadObject(stream1);
                    break;
                // Combo boxes get the same paging defaults as the search tools, applied after
                // GetBackLogicCode through AddoComboBoxTool.
                case ToolType.AddoComboBox:
                    DataContractJsonSerializer ser2 = new DataContractJsonSerializer(typeof(WelralinComboBoxTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinComboBoxTool)ser2.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);

                    // The paging check reads the original prop text, not the tool returned by
                    // GetBackLogicCode, so only what the stored JSON names decides whether
                    // defaults apply.
                    if (!IsPagingSupport(prop))
                    {
                        var comboBoxTool = AddoToolTypeSet.ToAddoTool<AddoComboBoxTool>(aTool);
                        comboBoxTool.DisablePaging = false;
                        comboBoxTool.PageSize = 20;
                        comboBoxTool.MaxPage = 5;
                        aTool = comboBoxTool;
                    }
                    break;
                // Number boxes, detail date pickers and several other tools below are only
                // deserialized, with no GetBackLogicCode call and no branch defaults.
                case ToolType.AddoNumberBox:
                    DataContractJsonSerializer ser3 = new DataContractJsonSerializer(typeof(WelralinNumberBoxTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinNumberBoxTool)ser3.ReadObject(stream1);
                    break;
                case ToolType.AddoDetailDatePicker:
                    DataContractJsonSerializer ser4 = new DataContractJsonSerializer(typeof(WelralinDetailDatePickerTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinDetailDatePickerTool)ser4.ReadObject(stream1);
                    break;
                case ToolType.AddoYesNoOption:
                    DataContractJsonSerializer serYesNo = new DataContractJsonSerializer(typeof(WelralinYesNoOptionTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinYesNoOptionTool)serYesNo.ReadObject(stream1);
                    // Yes/no options, check boxes and switches are passed through GetBackLogicCode
                    // but get no further defaults in their branches.
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoCheckBox:
                    DataContractJsonSerializer ser44 = new DataContractJsonSerializer(typeof(WelralinCheckBoxTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinCheckBoxTool)ser44.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoSwitch:
                    DataContractJsonSerializer switchSer = new DataContractJsonSerializer(typeof(WelralinSwitchTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSwitchTool)switchSer.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // Signatures are only deserialized.
                case ToolType.AddoSignature:
                    DataContractJsonSerializer ser32 = new DataContractJsonSerializer(typeof(WelralinSignatureTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSignatureTool)ser32.ReadObject(stream1);
                    break;
                // Label, detail label, action detail label, hidden label and info label tools go
                // through GetBackLogicCode. Header labels do not.
                case ToolType.AddoLabel:
                    DataContractJsonSerializer ser5 = new DataContractJsonSerializer(typeof(WelralinLabelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinLabelTool)ser5.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoDetailLabel:
                    DataContractJsonSerializer ser25 = new DataContractJsonSerializer(typeof(WelralinDetailLabelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinDetailLabelTool)ser25.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoActionDetailLabel:
                    DataContractJsonSerializer serAActionL = new DataContractJsonSerializer(typeof(WelralinActionDetailLabelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinActionDetailLabelTool)serAActionL.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoHeaderLabel:
                    DataContractJsonSerializer ser6 = new DataContractJsonSerializer(typeof(WelralinHeaderLabelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinHeaderLabelTool)ser6.ReadObject(stream1);
                    break;
                // Format and header image tools are only deserialized.
                case ToolType.AddoFormat:
                    DataContractJsonSerializer ser7 = new DataContractJsonSerializer(typeof(WelralinFormatTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFormatTool)ser7.ReadObject(stream1);
                    break;
                case ToolType.AddoHeaderImage:
                    DataContractJsonSerializer ser8 = new DataContractJsonSerializer(typeof(WelralinHeaderImageTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinHeaderImageTool)ser8.ReadObject(stream1);
                    break;
                case ToolType.AddoHiddenLabel:
                    DataContractJsonSerializer ser10 = new DataContractJsonSerializer(typeof(WelralinHiddenLabelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinHiddenLabelTool)ser10.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoInfoLabel:
                    DataContractJsonSerializer ser11 = new DataContractJsonSerializer(typeof(WelralinInfoLabelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinInfoLabelTool)ser11.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // Buttons run GetBackLogicCode and then get the ShowMessageBox default below.
                case ToolType.AddoButton:
                    DataContractJsonSerializer ser12 = new DataContractJsonSerializer(typeof(WelralinButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinButtonTool)ser12.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    // When the JSON text has no ShowMessageBox name, the button is set to show its
                    // message box. Example: a prop that never mentions ShowMessageBox yields true,
                    // while one holding "ShowMessageBox":false keeps false. The test is
                    // case-sensitive and matches the name anywhere in the text.
                    if (!prop.Contains("ShowMessageBox"))
                    {
                        // The cast needs GetBackLogicCode to have returned a WelralinButtonTool;
                        // any other type would throw InvalidCastException here.
                        WelralinButtonTool welralinButtonSource = (WelralinButtonTool)aTool;
                        welralinButtonSource.ShowMessageBox = true;
                        aTool = welralinButtonSource;
                    }
                    break;
                // List buttons go through GetBackLogicCode but get no ShowMessageBox default,
                // unlike plain buttons.
                case ToolType.AddoListButton:
                    DataContractJsonSerializer ser29 = new DataContractJsonSerializer(typeof(WelralinListButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinListButtonTool)ser29.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // Send mail and GPS tools are only deserialized.
                case ToolType.AddoSendMail:
                    DataContractJsonSerializer ser18 = new DataContractJsonSerializer(typeof(WelralinSendMailTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinSendMailTool)ser18.ReadObject(stream1);
                    break;
                case ToolType.AddoGPS:
                    DataContractJsonSerializer ser19 = new DataContractJsonSerializer(typeof(WelralinGPSTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinGPSTool)ser19.ReadObject(stream1);
                    break;
                // Attachments go through GetBackLogicCode and then follow the same ShowMessageBox
                // rule as buttons.
                case ToolType.AddoAttachment:
                    DataContractJsonSerializer ser22 = new DataContractJsonSerializer(typeof(WelralinAttachmentTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinAttachmentTool)ser22.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    if (!prop.Contains("ShowMessageBox"))
                    {
                        // As with buttons, the tool returned by GetBackLogicCode must be a
                        // WelralinAttachmentTool for this cast to succeed.
                        WelralinAttachmentTool welralinAttanchmentSource = (WelralinAttachmentTool)aTool;
                        welralinAttanchmentSource.ShowMessageBox = true;
                        aTool = welralinAttanchmentSource;
                    }
                    break;
                // Scanner and order-by tools go through GetBackLogicCode only.
                case ToolType.AddoScanner:
                    DataContractJsonSerializer ser23 = new DataContractJsonSerializer(typeof(WelralinScannerTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinScannerTool)ser23.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoOrderBy:
                    DataContractJsonSerializer ser24 = new DataContractJsonSerializer(typeof(WelralinOrderByTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinOrderByTool)ser24.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // Date pickers, risk category pickers, risk element controls, email send-to tools
                // and phone call buttons are only deserialized.
                case ToolType.AddoDatePicker:
                    DataContractJsonSerializer ser26 = new DataContractJsonSerializer(typeof(WelralinDatePickerTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinDatePickerTool)ser26.ReadObject(stream1);
                    break;
                case ToolType.AddoRiskCategoryPicker:
                    DataContractJsonSerializer ser30 = new DataContractJsonSerializer(typeof(WelralinRiskCategoryPickerTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinRiskCategoryPickerTool)ser30.ReadObject(stream1);
                    break;
                case ToolType.AddoRiskElementControl:
                    DataContractJsonSerializer ser31 = new DataContractJsonSerializer(typeof(WelralinRiskElementControlTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinRiskElementControlTool)ser31.ReadObject(stream1);
                    break;
                case ToolType.AddoEmailSendTo:
                    DataContractJsonSerializer ser34 = new DataContractJsonSerializer(typeof(WelralinEmailSendToTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinEmailSendToTool)ser34.ReadObject(stream1);
                    break;
                case ToolType.AddoPhoneCallButton:
                    DataContractJsonSerializer ser36 = new DataContractJsonSerializer(typeof(WelralinPhoneCallButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinPhoneCallButtonTool)ser36.ReadObject(stream1);
                    break;
                // Picture boxes, line separators and file-type pictures are only deserialized.
                case ToolType.AddoPictureBox:
                    DataContractJsonSerializer serPictureBox = new DataContractJsonSerializer(typeof(WelralinPictureBoxTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinPictureBoxTool)serPictureBox.ReadObject(stream1);
                    break;
                case ToolType.AddoLineSeparator:
                    DataContractJsonSerializer serLine = new DataContractJsonSerializer(typeof(WelralinLineSeparatorTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinLineSeparatorTool)serLine.ReadObject(stream1);
                    break;
                case ToolType.AddoFileTypePicture:
                    DataContractJsonSerializer serFilePicture = new DataContractJsonSerializer(typeof(WelralinFileTypePictureTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFileTypePictureTool)serFilePicture.ReadObject(stream1);
                    break;
                // Risk questions go through GetBackLogicCode. Risk evaluations and list panels are
                // only deserialized.
                case ToolType.AddoRiskQuestion:
                    DataContractJsonSerializer ser37 = new DataContractJsonSerializer(typeof(WelralinRiskQuestionTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinRiskQuestionTool)ser37.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoRiskEvaluation:
                    DataContractJsonSerializer ser38 = new DataContractJsonSerializer(typeof(WelralinRiskEvaluationTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinRiskEvaluationTool)ser38.ReadObject(stream1);
                    break;
                case ToolType.AddoListPanel:
                    DataContractJsonSerializer ser42 = new DataContractJsonSerializer(typeof(WelralinListPanelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinListPanelTool)ser42.ReadObject(stream1);
                    break;
                // From the auto-fill panel through the file explorer panel, every tool except the
                // image button goes through GetBackLogicCode.
                case ToolType.AddoAutoFillePanel:
                    DataContractJsonSerializer serPanel = new DataContractJsonSerializer(typeof(WelralinAutoFillePanelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinAutoFillePanelTool)serPanel.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoPdfButton:
                    DataContractJsonSerializer serPDF = new DataContractJsonSerializer(typeof(WelralinPdfButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinPdfButtonTool)serPDF.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoFileDownload:
                    DataContractJsonSerializer serFileD = new DataContractJsonSerializer(typeof(WelralinFileDownloadTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFileDownloadTool)serFileD.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoFolderButton:
                    DataContractJsonSerializer serFolderB = new DataContractJsonSerializer(typeof(WelralinFolderButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFolderButtonTool)serFolderB.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoFileButton:
                    DataContractJsonSerializer serFileB = new DataContractJsonSerializer(typeof(WelralinFileButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFileButtonTool)serFileB.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // The DocBox tool type is read into WelralinDoxBoxPanelTool, the class named in
                // its serializer.
                case ToolType.AddoDocBoxPanel:
                    DataContractJsonSerializer serDocBox = new DataContractJsonSerializer(typeof(WelralinDoxBoxPanelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinDoxBoxPanelTool)serDocBox.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                case ToolType.AddoFileUpload:
                    DataContractJsonSerializer serFUpload = new DataContractJsonSerializer(typeof(WelralinFileUploadTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFileUploadTool)serFUpload.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // Image buttons are only deserialized, unlike the other button-like tools around
                // them.
                case ToolType.AddoImageButton:
                    DataContractJsonSerializer serImageB = new DataContractJsonSerializer(typeof(WelralinImageButtonTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinImageButtonTool)serImageB.ReadObject(stream1);
                    break;
                case ToolType.AddoFileExplorerPanel:
                    DataContractJsonSerializer serFileExplorer = new DataContractJsonSerializer(typeof(WelralinFileExplorerPanelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinFileExplorerPanelTool)serFileExplorer.ReadObject(stream1);
                    aTool = GetBackLogicCode(aTool, toolType);
                    break;
                // Any ToolType without its own case is read as a blank panel and gets no
                // processing besides CheckRequired. If the JSON does not fit a blank panel,
                // ReadObject throws.
                default:
                    DataContractJsonSerializer ser28 = new DataContractJsonSerializer(typeof(WelralinBlankPanelTool));
                    stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(prop));
                    aTool = (WelralinBlankPanelTool)ser28.ReadObject(stream1);
                    break;
            }
            // If any deserialization above throws, this line is not reached.
            stream1.Close();
            // CheckRequired runs for every tool type, after any GetBackLogicCode call and branch
            // defaults, so its Visibility default is the last change made before returning.
            return CheckRequired(aTool, prop);
        }

        /// <summary>
        /// Returns true when the raw JSON contains the text DisablePaging anywhere. String.Contains
        /// with a string argument is ordinal and case-sensitive, so the name in any other casing
        /// counts as absent. A null prop throws NullReferenceException.
        /// </summary>
        private bool IsPagingSupport(string prop) {
            return prop.Contains("DisablePaging");
        }

        /// <summary>
        /// Sets Visibility to true when the JSON text never mentions Visibility, so a tool is
        /// visible unless its JSON names that property. Example: a prop of {"Visibility":false}
        /// keeps false, while {} ends with true. The tool is changed in place and also returned.
        /// </summary>
        private static IWelralinTool CheckRequired(IWelralinTool tool, string property)
        {
            // A null tool or a null property skips the default, and the tool is returned as given.
            // The Visibility test is the same case-sensitive substring search used for the other
            // defaults.
            if (tool != null && property != null && !property.Contains("Visibility"))
            {
                tool.Visibility = true;
            }
            return tool;
        }
    }
}
