/*
 * Code-behind for a WPF UserControl whose whole visible content comes from its XAML markup.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    /// Interaction logic for SumStateConfigView.xaml
    /// </summary>
    public partial class SumStateConfigView : UserControl
    {
        public SumStateConfigView()
        {
            // Loads that markup; until it runs, the control is empty.
            this.InitializeComponent();
        }
    }
}
