/*
 * Code-behind for a WPF user control whose constructor only builds the layout declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.View
{
    /// <summary>
    /// Interaction logic for ModuleNavigationProjectView.xaml
    /// </summary>
    public partial class ModuleNavigationProjectView : UserControl
    {
        public ModuleNavigationProjectView()
        {
            // Builds the XAML-declared element tree, so named child elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
