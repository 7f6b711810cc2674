/*
 * Code-behind for a user control whose only work is loading its XAML-declared content.
 */
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationEditorView.xaml
    /// </summary>
    public partial class ConfigurationEditorView : UserControl
    {
        public ConfigurationEditorView()
        {
            InitializeComponent();
        }
    }
}
