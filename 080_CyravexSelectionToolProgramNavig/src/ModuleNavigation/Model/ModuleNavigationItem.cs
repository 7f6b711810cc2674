using System.Globalization;
using System.Windows;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.Model
{
    /// <summary>
    /// A <see cref="object"/> of this class describes an item for the <see cref="ModuleNavigationView"/>
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Text={Text}")]
    internal class ModuleNavigationItem : DependencyObject
    {
        #region Text

        public const string PropertyNameText = "Text";

        #endregion

        public ModuleNavigationItem()
        {
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            // Throwing here means _textProvider is never null after construction, so the handler
            // and the TextId setter use it without checks.
            if (_textProvider == null)
                throw new ServiceLocatorException("text provider not registered");
            // Each language change rereads TextId, so the shown Text follows the current language
            // without a rebind.
            _textProvider.TextChanged += OnTextChanged;
        }

        public string ModuleName { get; set; }

        private void OnTextChanged(CultureInfo newCultureInfo)
        {
            // The culture argument is not used; the provider is asked again for the current
            // TextId.
            Text = _textProvider.GetText(TextId);
        }

        #region Displayed Text

        /// <summary>
        /// The localized displayed text <see cref="DependencyProperty"/>
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(PropertyNameText,
                                                                                             typeof (string),
                                                                                             typeof (ModuleNavigationItem),
                                                                                             new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// The localized text displayed in the GUI
        /// </summary>
        public string Text
        {
            get
            {
                return (string) GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// The text ID needed for the localization of the <see cref="Text"/> in localized string table
        /// </summary>
        public string TextId
        {
            get
            {
                return _textId;
            }
            set
            {
                _textId = value;
                // Text is refreshed on every TextId assignment; until the first one, Text keeps
                // its empty-string default.
                Text = _textProvider.GetText(TextId);
            }
        }

        private readonly ITextProvider<string> _textProvider;
        private string _textId;

        #endregion
    }
}
