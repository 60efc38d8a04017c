using System.ComponentModel;
using System.Globalization;
using TalneTra.Maui.Resources.Languages;

namespace TalneTra.Maui
{
    /// <summary>
    /// The app's texts by key, in the culture last set. Bindings to the indexer follow SetCulture.
    /// </summary>
    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

        public event PropertyChangedEventHandler PropertyChanged;

        public object this[string resourceKey] => Shared.ResourceManager.GetString(resourceKey, Shared.Culture);

        public void SetCulture(CultureInfo culture)
        {
            Shared.Culture = culture;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }
}
