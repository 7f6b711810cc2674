/*
 * Code-behind for a screen that derives from NavigatableView rather than UserControl; its
 * constructor only builds its XAML content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaktionslogik für ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : NavigatableView
    {
        public ConfigurationView()
        {
            InitializeComponent();
        }
    }
}
