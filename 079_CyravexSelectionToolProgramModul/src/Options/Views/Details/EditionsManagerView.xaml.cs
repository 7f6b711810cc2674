/*
 * Code-behind for the editions manager tab view; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für EditionsManagerView.xaml
    /// </summary>
    public partial class EditionsManagerView : UserControl
    {
        public EditionsManagerView()
        {
            InitializeComponent();
        }
    }
}
