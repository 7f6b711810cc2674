/*
 * Code-behind for the information tab view; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für InformationsView.xaml
    /// </summary>
    public partial class InformationsView : UserControl
    {
        public InformationsView()
        {
            InitializeComponent();
        }
    }
}
