/*
 * WPF user control whose code only builds the layout declared in its markup.
 */
namespace Desktop.Load.UI.SelectorFrontend.Views {
    using System.Windows.Controls;
    
    
    /// <summary>
    /// Interaction logic for SelectLoadView.xaml
    /// </summary>
    public partial class SelectLoadView : System.Windows.Controls.UserControl {
        
        public SelectLoadView() {
            // Without this call, the XAML content never loads and named elements stay null.
            InitializeComponent();
        }
    }
}
