/*
 * Code-behind for the DebuggerView user control; its constructor only loads the XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.Views
{
    /// <summary>
    /// Interaktionslogik für DebuggerView.xaml
    /// </summary>
    public partial class DebuggerView : UserControl
    {
        public DebuggerView()
        {
            InitializeComponent();
        }
    }
}
