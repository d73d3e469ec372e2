using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Telbera.Common.Code
{
    /// <summary>
    /// Base of the bindable models and view models: raises PropertyChanged for a property name.
    /// </summary>
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged; with no name given, the calling member's name is used.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
