/*
 * Holds a label's font color, background color and font attributes. Each setter raises a
 * property-changed notification, so bound views update. The constructor parses optional hex
 * colors, falls back to the application's label text color and to a transparent background, and
 * stores the starting colors separately in Default.
 */
using Telbera.Common.Code;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    public class LabelStatus : NotificationObject
    {
        private Color _fontColor;
        private Color _backgroundColor;
        private FontAttributes _fontAttribute;

        public Color FontColor
        {
            get { return _fontColor; }
            set
            {
                _fontColor = value;
                OnPropertyChanged();
            }
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                OnPropertyChanged();
            }
        }

        public FontAttributes FontAttribute
        {
            get { return _fontAttribute; }
            set
            {
                _fontAttribute = value;
                OnPropertyChanged();
            }
        }

        public DefaulFontFormats Default { get; set; }

        /// <summary>
        /// Hex strings go through Color.FromHex, and a null or whitespace argument picks the
        /// fallback. Default is filled after both properties are set, so it holds the resolved
        /// colors. Later setter calls do not change Default.
        /// </summary>
        public LabelStatus(string fontColor = null, string bgColor = null)
        {
            FontColor = (!string.IsNullOrWhiteSpace(fontColor)) ? Color.FromHex(fontColor) : Application.Instance.LabelTextColor;
            BackgroundColor = (!string.IsNullOrWhiteSpace(bgColor)) ? Color.FromHex(bgColor) : Color.Transparent;

            Default = new DefaulFontFormats
            {
                DefaultFontColor = FontColor,
                DefaultBgColor = BackgroundColor,
            };
        }
    }
}
