using System;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// A command that runs with the parameter its binding passes.
    /// </summary>
    public class ParameterCommand : Command
    {
        public ParameterCommand(Action<object> execute) : base(execute)
        {
        }
    }
}
