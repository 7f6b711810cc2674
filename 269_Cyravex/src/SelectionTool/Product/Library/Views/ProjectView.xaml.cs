/*
 * WPF user control code-behind; its constructor only loads the control's XAML layout.
 */
namespace Cyravex.SelectionTool.Product.Library.Views
{
    using System.Windows.Controls;

    public partial class ProjectView : UserControl
    {
        public ProjectView() => InitializeComponent();
    }
}
