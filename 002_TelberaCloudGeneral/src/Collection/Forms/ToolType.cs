/*
 * Lists form control kinds; members take implicit values from 0 in listed order, so inserting one
 * renumbers all later members.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Enum ToolType
    /// </summary>
    public enum ToolType {AddoLabel, AddoDetailLabel, AddoHeaderLabel, AddoHiddenLabel, AddoButton, AddoListButton, AddoSendMail,
        /// <summary>
        /// Values differ from same-named members of Elements.Static.ToolType: here
        /// AddoDetailDatePicker takes 12, pushing AddoSignature to 13 where that enum gives it 12,
        /// so map between the two by name.
        /// </summary>
        AddoTextBox, AddoSearchBox, AddoComboBox, AddoOrderBy, AddoNumberBox, AddoDetailDatePicker, AddoSignature,
        AddoDatePicker, AddoDetailMenuButton, AddoCheckBox, AddoYesNoOption, AddoContextMenu, AddoActionLabel,
        AddoActionDetailLabel, AddoAttachment, AddoRiskCategoryPicker, AddoEmailSendTo, AddoGPS, AddoDocuemntResultPanel,
        AddoRiskElementControl, AddoSearchHeader, AddoSearchBar, AddoPhoneCallButton, AddoBlankPanel,
        DetailLabel, DetailValue, OrderByTool, OrderByHeader, LineSeperator, ListSeperator,AddoHeaderImage,
        AddoSearchBox2, AddoPictureBox, AddoRiskQuestion, AddoRiskEvaluation, AddoScanner,
        AddoListPanel, AddoPdfButton,AddoAutoFillePanel, AddoFileDownload, AddoFileTypePicture,AddoInfoLabel,AddoFolderButton,AddoFileButton,AddoDocBoxPanel,AddoAttachmentPanel,AddoFileUpload,AddoExpandablePanel, AddoExplorer, AddoLineSeparator,AddoRadioButtons, AddoFooterPanel,
        AddoTapImgButton, AddoFormat, AddoImageButton, AddoFileExplorerPanel, AddoDetailPanel,AddoMultipleOption, AddoSwitch,AddoSelectAll
    }
}
