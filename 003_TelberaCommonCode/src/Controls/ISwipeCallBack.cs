/*
 * Contract for receiving left or right swipe notifications about a Xamarin.Forms view.
 */
using Xamarin.Forms;

namespace Telbera.Common.Controls;

public interface ISwipeCallBack
{
    void OnLeftSwipe(View view);

    void OnRightSwipe(View view);
}
