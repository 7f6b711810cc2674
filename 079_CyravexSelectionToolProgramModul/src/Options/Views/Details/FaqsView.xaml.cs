/*
 * Code-behind for the tutorials tab view; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für FaqsView.xaml
    /// </summary>
    public partial class FaqsView : UserControl
    {
        public FaqsView()
        {
            InitializeComponent();
        }
    }
}
