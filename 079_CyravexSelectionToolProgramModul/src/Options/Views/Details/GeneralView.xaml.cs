/*
 * Code-behind for the general settings tab view; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für GeneralView.xaml
    /// </summary>
    public partial class GeneralView : UserControl
    {
        public GeneralView()
        {
            InitializeComponent();
        }
    }
}
