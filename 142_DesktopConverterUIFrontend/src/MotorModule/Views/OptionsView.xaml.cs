/*
 * Code-behind for a WPF UserControl that adds no logic beyond loading its XAML layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    /// Interaction logic for OptionsView.xaml
    /// </summary>
    public partial class OptionsView : UserControl
    {
        public OptionsView()
        {
            // Creates the controls declared in the XAML for this view.
            this.InitializeComponent();
        }
    }
}
