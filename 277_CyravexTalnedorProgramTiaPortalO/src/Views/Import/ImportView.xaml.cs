/*
 * Code-behind for a plain UserControl whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import
{
    /// <summary>
    /// Interaktionslogik für ImportView.xaml
    /// </summary>
    public partial class ImportView : UserControl
    {
        #region Konstruktor

        public ImportView()
        {
            // Named elements stay null until this runs.
            InitializeComponent();
        }

        #endregion
    }

}
