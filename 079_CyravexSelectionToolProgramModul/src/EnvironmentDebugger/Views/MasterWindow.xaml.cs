/*
 * Code-behind for the MasterWindow window, whose constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows;

namespace Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.Views
{
    /// <summary>
    /// Interaktionslogik für MasterWindow.xaml
    /// </summary>
    public partial class MasterWindow : Window
    {
        public MasterWindow()
        {
            InitializeComponent();
        }
    }
}
