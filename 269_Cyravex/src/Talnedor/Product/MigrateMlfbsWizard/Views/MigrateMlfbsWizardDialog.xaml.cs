using System.Windows;

using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.MigrateMlfbsWizard.Views
{
    /// <summary>
    ///     Äußerer Rahmen des Assistenten Migrate MLFBs.
    /// </summary>
    public partial class MigrateMlfbsWizardDialog
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MigrateMlfbsWizardDialog" /> class.
        /// </summary>
        public MigrateMlfbsWizardDialog()
        {
            // Loads the XAML, whose Window root also gives this partial class its base type.
            InitializeComponent();
        }
    }
}
