/*
 * Code-behind for the load cycle import view; it only initializes its XAML-defined content and
 * relies on NavigatableView for all other behaviour.
 */
using System.Windows;
using Desktop.Common.UI.Controls;
using Desktop.Common.UI.Frontend;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for LoadCycleImportView.xaml
    /// </summary>
    public partial class LoadCycleImportView : NavigatableView
    {
        public LoadCycleImportView()
        {
            InitializeComponent();
        }
    }
}
