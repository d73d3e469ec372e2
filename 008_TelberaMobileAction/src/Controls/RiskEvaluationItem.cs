using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// The button of a risk evaluation tool, with a mark shown once the evaluation has a value.
    /// </summary>
    public class RiskEvaluationItem : StackLayout
    {
        public Button Button { get; } = new Button();

        public Label Mark { get; } = new Label { Text = "\u2713", IsVisible = false, VerticalTextAlignment = TextAlignment.Center };

        public RiskEvaluationItem()
        {
            Orientation = StackOrientation.Horizontal;
            Children.Add(Button);
            Children.Add(Mark);
        }

        public void SetImageVisibility(bool hasValue)
        {
            Mark.IsVisible = hasValue;
        }
    }
}
