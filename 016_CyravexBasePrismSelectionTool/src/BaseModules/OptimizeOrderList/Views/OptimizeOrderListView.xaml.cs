/*
 * WPF user control code-behind that only loads its XAML markup through the generated
 * InitializeComponent.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für OptimizeOrderListView.xaml
    /// </summary>
    public partial class OptimizeOrderListView : UserControl
    {
        /// <summary>
        /// Named elements declared in the XAML stay null until InitializeComponent has run.
        /// </summary>
        public OptimizeOrderListView() => InitializeComponent();
    }
}
