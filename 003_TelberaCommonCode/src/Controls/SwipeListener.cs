using Xamarin.Forms;

namespace Telbera.Common.Controls;

/// <summary>
/// Reports left and right swipes on one view to an <see cref="ISwipeCallBack"/>, passing that view.
/// </summary>
public class SwipeListener
{
    public SwipeListener(View view, ISwipeCallBack callBack)
    {
        var left = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
        left.Swiped += (sender, args) => callBack.OnLeftSwipe(view);
        var right = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        right.Swiped += (sender, args) => callBack.OnRightSwipe(view);
        view.GestureRecognizers.Add(left);
        view.GestureRecognizers.Add(right);
    }
}
