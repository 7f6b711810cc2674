using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.MigrateMlfbsWizard.Views
{
    /// <summary>
    ///     Interaktionslogik für MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MasterView" /> class.
        /// </summary>
        public MasterView()
        {
            // Loads the XAML; until it runs, the BaseScrollViewer and OptionResultAsNewFile fields
            // stay null.
            InitializeComponent();
        }
    }
}
