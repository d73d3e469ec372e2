/*
 * Drives a page for one risk evaluation tool, which is a text box, a multi-party signature, an
 * evaluation or a yes/no question. The constructor takes the tool settings from the given
 * CustomTool and derives the tool type that every later branch switches on. For multi-party
 * signatures, Done and GoBack move SignatureIndex through the signers and store each pad's data in
 * the first column of Row. Once finished, that column goes to the parent CustomPageViewModel
 * through SetEvaluation. GetTool builds a one-column row whose column carries the tool settings as
 * JSON, and it asks a backend action for text when a text box has no stored value.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace Telbera.MobileAction.ViewModels
{
    public class RiskElementViewModel : BaseViewModel
    {
        /// <summary>
        /// One-based signer counter that runs from 1 up to ToolProperties.SignatureCount.
        /// </summary>
        private int _signatureIndex = 1;

        #region Core

        public WelralinRiskEvaluationTool ToolProperties { get; set; }

        public CustomTool CustomToolItem { get; set; }

        public AutoFillTool CurrentToolType { get; set; }

        public CustomPageViewModel ViewModel { get; set; }

        public RowItem Row { get; set; }

        public RiskElementViewModel(MasterDetailMainPage page, CustomTool customTool, CustomPageViewModel viewModel) :
            base(page)
        {
            // The cast throws if the tool properties are not a WelralinRiskEvaluationTool, so this
            // view model fits only risk evaluation tools.
            ToolProperties = (WelralinRiskEvaluationTool)customTool.ToolProperties;
            // The EvaluationType string picks the AutoFillTool value that decides the branches
            // taken in Done and GetTool.
            CurrentToolType = CustomEnums.ToEnumValue<AutoFillTool>(ToolProperties.EvaluationType);
            CustomToolItem = customTool;
            ViewModel = viewModel;

            // SignatureHeight is computed from the page size, so each size change of the main grid
            // re-announces it to the bindings.
            page.MainGridView.SizeChanged += (s, e) => OnPropertyChanged(nameof(SignatureHeight));

            GoBackCommand = new Command(GoBack);
            DoneCommand = new Command(Done);
        }

        #endregion Core

        #region Overrides

        public override string Title => Resources.AppDetails;

        public override string Help => Resources.HelpSettings;

        #endregion Overrides

        #region Presentation

        private bool _isLoading;

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                    // ContentOpacity is derived from IsLoading, so both must be announced
                    // together.
                    OnPropertyChanged(nameof(ContentOpacity));
                }
            }
        }

        /// <summary>
        /// Dims the content to 20% opacity while loading.
        /// </summary>
        public double ContentOpacity => IsLoading ? 0.2 : 1.0;

        /// <summary>
        /// In multi-party mode the question is numbered, for example DisplayText "Sign" with index
        /// 2 gives "Sign #2".
        /// </summary>
        public string EvalutionQuestion => IsMultipleSignature ? $"{ToolProperties.DisplayText} #{SignatureIndex}" : ToolProperties.DisplayText;

        protected int SignatureIndex
        {
            get => _signatureIndex;
            set
            {
                if (_signatureIndex != value)
                {
                    _signatureIndex = value;
                    OnPropertyChanged(nameof(SignatureIndex));
                    // Switching signer wipes the pad so the next signer starts blank, and the
                    // numbered question and button text are refreshed.
                    CleanSignature();
                    OnPropertyChanged(nameof(EvalutionQuestion));
                    OnPropertyChanged(nameof(DoneText));
                }
            }
        }

        /// <summary>
        /// True for TextBox, SignatureMultipleParty and any other value except Evaluation and
        /// Question.
        /// </summary>
        public bool IsQuestion => CurrentToolType != AutoFillTool.Evaluation && CurrentToolType != AutoFillTool.Question;

        /// <summary>
        /// A multi-party tool with a count of 1 acts like a single signature, with no numbering and
        /// no Next step.
        /// </summary>
        public bool IsMultipleSignature => CurrentToolType == AutoFillTool.SignatureMultipleParty && ToolProperties.SignatureCount > 1;

        #endregion UIElements

        #region Commands

        public ICommand DoneCommand { get; protected set; }

        /// <summary>
        /// With SignatureCount 3, indices 1 and 2 show GoNext and index 3 shows Done.
        /// </summary>
        public string DoneText => IsMultipleSignature && SignatureIndex < ToolProperties.SignatureCount ? Resources.GoNext : Resources.Done;

        /// <summary>
        /// Portrait caps the pad at 200, and landscape keeps it at least 50. For example, content
        /// height 500 in portrait gives min(200, 380) = 200, and height 150 in landscape gives
        /// max(50, 30) = 50.
        /// </summary>
        public double SignatureHeight => Page.IsPortrait() ? Math.Min(200d, Page.MainContentViewHeight - 120d) : Math.Max(50d, Page.MainContentViewHeight - 120d);

        public ICommand GoBackCommand { get; protected set; }

        /// <summary>
        /// Row and the cast result are null-checked, so a missing row or signature pad is skipped.
        /// </summary>
        private void CleanSignature()
        {
            ((ExtendedSignaturePadView)Row?.Columns[0].SignatureTool)?.Clear();
        }

        private void GoBack()
        {
            // Past the first signer, Back returns to the previous signer instead of leaving the
            // page.
            if (IsMultipleSignature && SignatureIndex > 1)
            {
                SignatureIndex--;
            }
            else
            {
                Page.SendBackButtonPressed();
            }
        }

        /// <summary>
        /// Runs as a command handler, so nothing awaits it.
        /// </summary>
        private async void Done()
        {
            var isDone = false;

            var customTool = Row?.Columns[0];
            if (CurrentToolType == AutoFillTool.SignatureMultipleParty)
            {
                if (customTool != null)
                {
                    // The pad data is read before SignatureIndex changes, because the index setter
                    // clears the pad.
                    var signatures = await QuickAccess.GetSignatureData(customTool);
                    // Each signer gets its own slot keyed by the one-based index, and signing
                    // again after going back overwrites that slot.
                    customTool.Signatures[SignatureIndex] = signatures;
                }

                // With SignatureCount 2, the first Done saves slot 1 and moves to signer 2, and
                // the second Done saves slot 2 and finishes.
                if (SignatureIndex < ToolProperties.SignatureCount)
                {
                    SignatureIndex++;
                }
                else
                {
                    isDone = true;
                }
            }
            else
            {
                // Every other tool type finishes on the first Done.
                isDone = true;
            }

            if (isDone)
            {
                // customTool may be null when no row is set; SetEvaluation gets it as is and
                // leaves the page once the fields are set.
                ViewModel.SetEvaluation(customTool, CurrentToolType);
            }
        }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Each case fills one column with id 1, the tool type name and the serialized tool
        /// settings. A tool type with no case returns the row without Columns set here.
        /// </summary>
        public async Task<WelralinRowTool> GetTool()
        {
            var isPlaceHolder = ToolProperties.PlaceHolderShow;
            var savedRow = new WelralinRowTool();
            var col = new WelralinColumnTool();

            switch (CurrentToolType)
            {
                case AutoFillTool.TextBox:
                    // The ?? operator calls the backend only when no ToolValue is stored, so a
                    // saved value always wins.
                    var textBoxTool = new WelralinTextBoxTool
                    {
                        ToolName = ToolProperties.ToolName,
                        PlaceHolderText = isPlaceHolder ? ToolProperties.DisplayText : string.Empty,
                        DisplayText = CustomToolItem.CustomToolItem.ToolValue ??
                                        await GetTextDisplay(ToolProperties.TextBind, ToolProperties.ActionResultTextBind),
                        ToolHeight = 150,
                        IsPDFTool = true,
                        TextSize = ToolProperties.TextSize,
                        TextFormat = ToolProperties.TextFormat,
                        FontSize = ToolProperties.FontSize,
                        FontColor = !string.IsNullOrEmpty(ToolProperties.FontColor) ? ToolProperties.FontColor : "#000000"
                    };

                    col.AddoColumnId = 1;
                    col.AddoToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.WelralinTextBoxTool.ToString();
                    col.AddoToolProperty = JsonConvert.SerializeObject(textBoxTool);

                    savedRow.Columns = new List<WelralinColumnTool> { col };
                    break;
                case AutoFillTool.SignatureMultipleParty:
                    var signatureTool = new WelralinSignatureTool
                    {
                        ToolName = ToolProperties.ToolName,
                        IsPDFTool = true,
                        SignatureLineWidth = ToolProperties.SignatureLineWidth,
                        SignatureCount = ToolProperties.SignatureCount,
                        ToolHeight = 0
                    };

                    col.AddoColumnId = 1;
                    col.AddoToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.WelralinSignatureTool.ToString();
                    col.AddoToolProperty = JsonConvert.SerializeObject(signatureTool);

                    savedRow.Columns = new List<WelralinColumnTool> { col };
                    break;
                case AutoFillTool.Evaluation:
                    var control = new WelralinRiskElementControlTool
                    {
                        ToolName = ToolProperties.ToolName,
                        DisplayText = ToolProperties.DisplayText,
                        SelectedRiskControls = CustomToolItem.CustomToolItem.SelectedRiskControls,
                        IsPDFTool = true
                    };

                    // An empty configured list is replaced below by built-in defaults.
                    var consequences = QuickAccess.GetListProperty(ToolProperties.ConsequenceList);
                    var probabilities = QuickAccess.GetListProperty(ToolProperties.ProbabilityList);

                    control.DefaultText = ToolProperties.DefaultText;
                    // These defaults are the letters A to E for consequences and the strings "1"
                    // to "10" for probabilities.
                    control.Consequences = consequences.Count > 0 ? consequences : new List<string> { "A", "B", "C", "D", "E" };
                    control.Probabilities = probabilities.Count > 0 ? probabilities : Enumerable.Range(1, 10).Select(i => i.ToString()).ToList();
                    control.PDFActivityId = ToolProperties.PDFActivityId;
                    control.PDFRiskLevelId = ToolProperties.PDFRiskLevelId;

                    col.AddoColumnId = 1;
                    col.AddoToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.WelralinRiskElementControlTool.ToString();
                    col.AddoToolProperty = JsonConvert.SerializeObject(control);

                    savedRow.Columns = new List<WelralinColumnTool> { col };
                    break;
                case AutoFillTool.Question:
                    var questionControl = new WelralinRiskQuestionTool
                    {
                        ToolName = ToolProperties.ToolName,
                        DisplayText = ToolProperties.DisplayText,
                        YesNo = !string.IsNullOrEmpty(CustomToolItem?.CustomToolItem?.ToolValue) ? CustomToolItem?.CustomToolItem?.ToolValue : ToolProperties.YesNo,
                        RiskOptionYes = ToolProperties.RiskOptionYes,
                        RiskOptionNo = ToolProperties.RiskOptionNo
                    };

                    col.AddoColumnId = 1;
                    col.AddoToolType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType.WelralinRiskQuestionTool.ToString();
                    col.AddoToolProperty = JsonConvert.SerializeObject(questionControl);

                    savedRow.Columns = new List<WelralinColumnTool> { col };
                    break;
            }

            return savedRow;
        }

        /// <summary>
        /// Returns an empty string, never null, when backendCode is empty, when the cloud call
        /// reports an error, or when no parameter matches. Otherwise it returns the FieldValue of
        /// the first result's parameter whose FieldName equals bindName.
        /// </summary>
        private async Task<string> GetTextDisplay(string backendCode, string bindName = null)
        {
            if (!string.IsNullOrEmpty(backendCode))
            {
                // A GET library action with no parameters is built from the backend code.
                var request = new ActionRequest
                {
                    ActionCode = backendCode,
                    IsPageCode = false,
                    HttpMethod = HttpPost.GET.ToString(),
                    Parameters = new List<ActionParameter>(),
                    IsLibraryCode = true
                };

                var response = await CloudClient.Instance.GetActionResponse(request);
                if (QuickAccess.NoCloudError(Page, response, false))
                {
                    // A null result list is treated as empty, so FirstOrDefault yields null and
                    // the chain ends in an empty string.
                    var res = response.Results ?? new List<ActionReturnResult>();
                    return res.FirstOrDefault()?.ActionParameters?.FirstOrDefault(e => e.FieldName == bindName)?.FieldValue ??
                           string.Empty;
                }
            }

            return string.Empty;
        }

        #endregion Methods
    }
}
