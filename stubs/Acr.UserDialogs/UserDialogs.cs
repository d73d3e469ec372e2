// Stand-in for Acr.UserDialogs (UserDialogs, IUserDialogs), which is not served: toasts and prompts
// are shown as text and a prompt is answered by a line, through hooks the host can set.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>
    /// The dialogs the app calls.
    /// </summary>
    public interface IUserDialogs
    {
        void Toast(string message, TimeSpan? dismissTimer = null);

        Task<PromptResult> PromptAsync(PromptConfig config);
    }

    /// <summary>
    /// The current dialogs, and the hooks through which they reach the screen.
    /// </summary>
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();

        /// <summary>
        /// Shows a line of text; by default writes it to the console.
        /// </summary>
        public static Action<string> Show { get; set; } = Console.WriteLine;

        /// <summary>
        /// Reads the user's answer to a prompt, null when there is none; by default a line of the console.
        /// </summary>
        public static Func<Task<string>> ReadAnswer { get; set; } = () => Task.Run(Console.ReadLine);
    }

    /// <summary>
    /// The dialogs as text through <see cref="UserDialogs.Show"/> and <see cref="UserDialogs.ReadAnswer"/>.
    /// </summary>
    public class UserDialogsImpl : IUserDialogs
    {
        public void Toast(string message, TimeSpan? dismissTimer = null) => UserDialogs.Show("(toast) " + message);

        /// <summary>
        /// Shows the prompt and reads answers until one is valid for <see cref="PromptConfig.OnTextChanged"/>,
        /// as the OK button stays disabled for an invalid text. An answer equal to the cancel text, or
        /// none, cancels.
        /// </summary>
        public async Task<PromptResult> PromptAsync(PromptConfig config)
        {
            UserDialogs.Show($"(prompt) {config.Title}: [{config.Text}]  type the text for {config.OkText}, or {config.CancelText}");
            while (true)
            {
                var answer = await UserDialogs.ReadAnswer();
                if (answer == null || answer == config.CancelText)
                {
                    return new PromptResult(false, config.Text);
                }
                var args = new PromptTextChangedArgs { Value = answer };
                config.OnTextChanged?.Invoke(args);
                if (args.IsValid)
                {
                    return new PromptResult(true, args.Value);
                }
                UserDialogs.Show($"(prompt) \"{answer}\" is not valid here");
            }
        }
    }
}
