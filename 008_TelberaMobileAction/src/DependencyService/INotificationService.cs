/*
 * Lets shared code initialize notifications, show or receive one with a title, message and icon,
 * and subscribe to NotificationReceived.
 */
using System;
using Xamarin.Forms;

namespace Telbera.MobileAction.DependencyService
{
    public interface INotificationService
    {
        event EventHandler NotificationReceived;
        void Initialize();
        int ShowNotification(string title, string message, ImageSource icon);
        void ReceiveNotification(string title, string message, ImageSource icon);
       
    }
}
