/*
 * Plain data holders: text/value pairs for context buttons and radio button items, and a radio
 * button state that carries its value, type, tool id, action type and action flag.
 */
using System;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.Code
{
    public class ContextButton
    {
        public string Text { get; set; }

        public string Value { get; set; }
    }

    public class RadioButtonItem
    {
        public string Text { get; set; }

        public string Value { get; set; }
    }

    public class RadioButtonStatus
    {
        public string Value { get; set; }

        public string Type { get; set; }

        public string ToolId { get; set; }

        public ActionType ActionType { get; set; }

        public bool Action { get; set; }
    }
}
