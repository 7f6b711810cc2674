/*
 * Code-behind for a navigatable WPF view; the constructor only loads the layout declared in its
 * XAML.
 */
using System.Windows;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <inheritdoc/>
    public partial class DimensioningView : Desktop.Common.UI.Frontend.NavigatableView
    {
        /// <summary>
        /// initializes the control
        /// </summary>
        public DimensioningView()
        {
            // Creates the XAML-declared elements.
            InitializeComponent();
        }
    }
}
