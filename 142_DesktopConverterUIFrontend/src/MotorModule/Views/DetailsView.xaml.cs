/*
 * Code-behind for a plain WPF UserControl whose constructor only loads its XAML layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    /// Interaction logic for DetailsView.xaml
    /// </summary>
    public partial class DetailsView : UserControl
    {
        public DetailsView()
        {
            // Without this call the control would show no content.
            this.InitializeComponent();
        }
    }
}
