/*
 * A TextBlock that shows a module's title looked up from its id. Whenever ModuleNameId changes or
 * the text provider raises TextChanged, UpdateText recomputes the text. If the plugin repository
 * returns a PluginModule for the id, the title comes from that module in the provider's current
 * culture. Otherwise the id itself is used as a text key. Both services are taken from the service
 * locator in the constructor, and the language subscription is dropped again on Unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Program.Navigation.Controls
{
    internal class ModuleTitle : TextBlock
    {
        public static readonly DependencyProperty ModuleNameIdProperty =
            DependencyProperty.Register(
                "ModuleNameId",
                typeof(string),
                typeof(ModuleTitle),
                new PropertyMetadata(null, OnTextIdChanged));

        public ModuleTitle()
        {
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _pluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();
            // The provider keeps a reference to this control through the handler, so the
            // subscription is removed on Unloaded below.
            _textProvider.TextChanged += OnLanguageChanged;
            Unloaded += Unsubscribe;
        }

        public string ModuleNameId
        {
            get => (string)GetValue(ModuleNameIdProperty);
            set => SetValue(ModuleNameIdProperty, value);
        }

        private void OnLanguageChanged(object? obj)
        {
            UpdateText();
        }

        private static void OnTextIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ModuleTitle)d).UpdateText();
        }

        private void Unsubscribe(object? sender, RoutedEventArgs? e)
        {
            _textProvider.TextChanged -= OnLanguageChanged;
        }

        private void UpdateText()
        {
            // Any result that is not a PluginModule, including a missing module, falls back to a
            // plain text lookup by id.
            if (_pluginRepository.GetProgramModule(ModuleNameId) is not PluginModule module)
            {
                // A null or empty id gives empty text instead of being passed to the provider.
                Text = string.IsNullOrEmpty(ModuleNameId) ? string.Empty : _textProvider.GetText(ModuleNameId);
                return;
            }
            Text = module.GetTitle(_textProvider.CurrentCulture);
        }

        private readonly ITextProvider<string> _textProvider;
        private readonly IPluginRepository _pluginRepository;
    }
}
