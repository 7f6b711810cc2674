using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant.Views
{
    /// <summary>
    /// Interaction logic for MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MasterView" /> class.
        /// </summary>
        public MasterView()
        {           
            // Loads MasterView.xaml; must run before any element defined in the markup is
            // accessed.
            InitializeComponent();
        }
    }
}
