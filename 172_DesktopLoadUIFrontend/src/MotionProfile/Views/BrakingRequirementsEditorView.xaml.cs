/*
 * Code-behind for a user control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    /// <summary>
    /// Interaction logic for BrakingRequirementsEditorView.xaml
    /// </summary>
    public partial class BrakingRequirementsEditorView : UserControl
    {
        public BrakingRequirementsEditorView()
        {
            // Builds the element tree declared in the paired markup.
            InitializeComponent();
        }
    }
}
