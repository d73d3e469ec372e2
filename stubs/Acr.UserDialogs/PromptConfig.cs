// Stand-in for Acr.UserDialogs' prompt types (PromptConfig, PromptResult, PromptTextChangedArgs,
// InputType), which are not served.
using System;

namespace Acr.UserDialogs
{
    /// <summary>
    /// The kind of text a prompt asks for.
    /// </summary>
    public enum InputType
    {
        Default,
        DecimalNumber
    }

    /// <summary>
    /// What a prompt shows, and the check of its text.
    /// </summary>
    public class PromptConfig
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string OkText { get; set; }

        public string CancelText { get; set; }

        public InputType InputType { get; set; }

        /// <summary>
        /// Called with each text entered; it may change the text or mark it not valid.
        /// </summary>
        public Action<PromptTextChangedArgs> OnTextChanged { get; set; }
    }

    /// <summary>
    /// A text entered in a prompt and whether it may be accepted.
    /// </summary>
    public class PromptTextChangedArgs
    {
        public string Value { get; set; }

        public bool IsValid { get; set; } = true;
    }

    /// <summary>
    /// How a prompt was closed, and its text.
    /// </summary>
    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }

        public string Text { get; }
    }
}
