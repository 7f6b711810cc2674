/*
 * Code-behind for a NavigatableView whose content comes entirely from its XAML markup.
 */
using System.CodeDom.Compiler;
using System.Windows;
using Desktop.Common.UI.Frontend;

namespace Desktop.Motor.UI.Frontend.Views
{
    /// <summary>
    /// Interaktionslogik für ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : NavigatableView
    {
        public ConfigurationView()
        {
            // Loads the XAML; named controls stay null until this runs.
            InitializeComponent();
        }

    }
}
