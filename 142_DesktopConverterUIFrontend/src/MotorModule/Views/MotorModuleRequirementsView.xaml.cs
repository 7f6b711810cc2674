/*
 * Code-behind for a WPF UserControl whose content is declared in XAML and loaded in its
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    /// Interaction logic for MotorModuleRequirementsView.xaml
    /// </summary>
    public partial class MotorModuleRequirementsView : UserControl
    {
        public MotorModuleRequirementsView()
        {
            // Elements named in the XAML are reachable from code only after this call.
            this.InitializeComponent();
        }
    }
}
