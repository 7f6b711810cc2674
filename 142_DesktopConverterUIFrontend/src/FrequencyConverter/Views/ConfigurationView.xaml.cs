/*
 * Code-behind for a navigatable WPF view whose layout and content are defined entirely in its
 * XAML.
 */
using System.Windows;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <inheritdoc/>
    public partial class ConfigurationView : Desktop.Common.UI.Frontend.NavigatableView
    {
        /// <summary>
        /// initializes the control
        /// </summary>
        public ConfigurationView()
        {
            // Builds the XAML-declared element tree.
            InitializeComponent();
        }
    }
}
