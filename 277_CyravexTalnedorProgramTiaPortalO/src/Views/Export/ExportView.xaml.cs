/*
 * Code-behind for a plain UserControl whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Export
{
    /// <summary>
    /// Interaktionslogik für ExportView.xaml
    /// </summary>
    public partial class ExportView : UserControl
    {

        #region Konstruktor

        public ExportView()
        {
            // Named elements are null before this call.
            InitializeComponent();
        }

        #endregion
    }
}
