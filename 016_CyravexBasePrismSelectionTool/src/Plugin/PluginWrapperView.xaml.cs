/*
 * A WPF user control that only builds its markup-defined content when it is constructed.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin {
    
    
    /// <summary>
    /// PluginWrapperView
    /// </summary>
    public partial class PluginWrapperView : System.Windows.Controls.UserControl {
        
        public PluginWrapperView() {
            // Without this call the control shows nothing, and its named elements stay null.
            InitializeComponent();
        }
    }
}
