/*
 * Extends the action-trigger contract with an ActionTriggered event that carries a PushAction.
 */
using Telbera.MobileAction.Models;
using System;

namespace Telbera.MobileAction.DependencyService
{
    public interface IPushNotificationActionService : INotificationActionService
    {
        event EventHandler<PushAction> ActionTriggered;
    }
}
