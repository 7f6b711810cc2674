/*
 * Code-behind for the master view holding the tabs; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
