/*
 * Turns bound Markdown text into HTML that a web view displays. Each change of the Markdown
 * property is converted with Markdig. Any double-tilde spans still left in the HTML are then
 * rewritten into del tags, and the result becomes the view's HTML source.
 */
using Telbera.Common.Controls.MarkdownView;
using Markdig;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    public class ExtendedMarkdownView : Xamarin.Forms.WebView
    {
        public static readonly BindableProperty MarkdownScaleProperty = BindableProperty.Create(nameof(MarkdownScale), typeof(double), typeof(ExtendedMarkdownView), 1.0);

        public double MarkdownScale
        {
            get { return (double)GetValue(MarkdownScaleProperty); }
            set { SetValue(MarkdownScaleProperty, value); }
        }

        public static readonly BindableProperty MarkdownProperty = BindableProperty.Create(nameof(Markdown), typeof(string), typeof(MarkdownView),
            propertyChanged: OnMarkdownChanged);

        public string Markdown
        {
            get { return (string)GetValue(MarkdownProperty); }
            set { SetValue(MarkdownProperty, value); }
        }

        public ExtendedMarkdownView()
        {
        }

        /// <summary>
        /// Null or empty Markdown returns without touching Source, so the page already shown stays
        /// in place.
        /// </summary>
        static void OnMarkdownChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var markdownView = (ExtendedMarkdownView)bindable;
            var markdown = (string)newValue;

            if (!string.IsNullOrEmpty(markdown))
            {
                var htmlString = Markdig.Markdown.ToHtml(markdown);

                markdownView.Source = new HtmlWebViewSource()
                {
                    Html = markdownView.GetMarkDownText(htmlString),
                };
            }
        }

        public string GetMarkDownText(string text)
        {
            string newText = string.Empty;
            // Text without "~~" is returned as it is, and so is null or empty input.
            if (!string.IsNullOrEmpty(text) && text.Contains("~~"))
            {
                //get the string between tildes and add html tags around them
                var stringarray = text.Split(new string[] { "~~" }, StringSplitOptions.None)?.ToList() ?? new List<string>();
                if (stringarray.Count > 0)
                {
                    for (int i = 0; i < stringarray.Count; i++)
                    {
                        // Empty segments are skipped but still count toward the index, so "~~~~"
                        // splits into three empty parts and yields an empty string.
                        if (!string.IsNullOrEmpty(stringarray[i]))
                        {
                            // Segments alternate between outside and inside the tildes, so odd
                            // indexes are struck through. For example, "a~~b~~c" splits into a, b,
                            // c and becomes "a<del>b</del>c", and an unpaired "a~~b" still gives
                            // "a<del>b</del>".
                            if (i % 2 == 1)
                                newText = newText + "<del>" + stringarray[i] + "</del>";
                            else
                                newText += stringarray[i];
                        }
                    }
                }
            }
            else
            {
                newText = text;
            }
            return newText;
        }
    }
}
