/*
 * WPF user control behind the report dialog; its constructor only builds the content declared in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    public partial class ReportDialogView : UserControl
    {
        public ReportDialogView()
        {
            // Generated from the XAML; without this call the control has no visual content.
            InitializeComponent();
        }
    }
}
