/*
 * Turns a text key into a one-way binding on the shared LocalizationResourceManager indexer, so
 * the shown text changes whenever SetCulture raises its change notice.
 */
namespace TalneTra.Maui
{
    /// <summary>
    /// {local:Translate Name=Key} or {local:Translate Key}: the text of Key, following SetCulture.
    /// </summary>
    [ContentProperty(nameof(Name))]
    public class TranslateExtension : IMarkupExtension<BindingBase>
    {
        public string Name { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            // With Name "Key" the path is "[Key]", which reads
            // LocalizationResourceManager.Instance["Key"].
            return new Binding
            {
                Mode = BindingMode.OneWay,
                Path = $"[{Name}]",
                Source = LocalizationResourceManager.Instance
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
