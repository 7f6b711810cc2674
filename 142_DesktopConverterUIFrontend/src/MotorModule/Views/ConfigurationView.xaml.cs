/*
 * Code-behind for a WPF view built on NavigatableView, adding nothing beyond loading its XAML
 * layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : NavigatableView
    {
        public ConfigurationView()
        {
            // This must run before any XAML-declared element is touched, since it creates them.
            this.InitializeComponent();
        }
    }
}
