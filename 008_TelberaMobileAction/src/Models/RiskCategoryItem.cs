/*
 * Display item for a risk category; Text and Value are fixed by the constructor, while color,
 * consequence and probability stay settable.
 */
using Xamarin.Forms;

namespace Telbera.MobileAction.Models
{
    public class RiskCategoryItem
    {
        public RiskCategoryItem(string text, string value, Color bgColor, string consequence, string probability)
        {
            this.Text = text;
            this.Value = value;
            this.BgColor = bgColor;
            this.Consequence = consequence;
            this.Probability = probability;
        }

        public string Text { get; protected set; }

        public string Value { get; protected set; }

        public string Consequence { get; set; }

        public string Probability { get; set; }

        public Color BgColor { get; set; }

        public string CategoryValue
        {
            get
            {
                // Example: Text "High" and Value "4" give "High - Risk Category 4".
                return this.Text + " - " + "Risk Category " + this.Value;
            }
        }
    }
}
