/*
 * Lists the kinds of form control as an enum whose values come implicitly from 0 in listed order,
 * ending with AddoTabbedButtons at 60.
 */
namespace Telbera.Cloud.General.Elements.Static
{
    /// <summary>
    /// Enum ToolType
    /// </summary>
    public enum ToolType {AddoLabel, AddoDetailLabel, AddoHeaderLabel, AddoHiddenLabel, AddoButton, AddoListButton, AddoSendMail,
        /// <summary>
        /// AddoSignature is 12 here but 13 in the Collection.Forms ToolType, so convert between
        /// them by name.
        /// </summary>
        AddoTextBox, AddoSearchBox, AddoComboBox, AddoOrderBy, AddoNumberBox, AddoSignature,
        AddoDatePicker, AddoDetailMenuButton, AddoYesNoOption, AddoCheckBox, AddoContextMenu,
        AddoAttachment, AddoRiskCategoryPicker, AddoEmailSendTo, AddoGPS, AddoDocuemntResultPanel,
        AddoRiskElementControl, AddoSearchHeader, AddoSearchBar, AddoPhoneCallButton, AddoBlankPanel,
        /// <summary>
        /// LineSeperator (28) and AddoLineSeparator (49) are separate members with distinct values.
        /// </summary>
        LineSeperator, ListSeperator,AddoHeaderImage,
        AddoSearchBox2, AddoPictureBox, AddoRiskQuestion, AddoRiskEvaluation, AddoScanner,
        AddoListPanel, AddoPdfButton,AddoAutoFillePanel, AddoFileDownload, AddoFileTypePicture,AddoInfoLabel,AddoFolderButton,AddoFileButton,AddoDocBoxPanel,AddoAttachmentPanel,AddoFileUpload,AddoExpandablePanel, AddoExplorer, AddoLineSeparator,AddoRadioButtons, AddoFooterPanel,
        AddoTapImgButton, AddoFormat, AddoImageButton, AddoFileExplorerPanel, AddoDetailPanel,AddoMultipleOption, AddoSwitch,AddoSelectAll, AddoTabbedButtons
    }
}
