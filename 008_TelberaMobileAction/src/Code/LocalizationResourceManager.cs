/*
 * One shared lookup whose indexer reads resources for Resources.Culture, which starts as the
 * system culture. SetCulture changes that culture and notifies bindings.
 */
using Telbera.MobileAction.Properties;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telbera.MobileAction.Code;

public class LocalizationResourceManager
    : INotifyPropertyChanged
{
    public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

    private LocalizationResourceManager()
    {
        // Default to the current system culture
        Resources.Culture = CultureInfo.CurrentCulture;
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// A missing key yields an empty byte array rather than null.
    /// </summary>
    public object this[string resourceKey] => Resources.ResourceManager.GetObject(resourceKey, Resources.Culture) ?? Array.Empty<byte>();

    public void SetCulture(CultureInfo culture)
    {
        Resources.Culture = culture;
        // A null property name signals that every property changed, so every indexer binding
        // re-reads its key.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
    }
}
