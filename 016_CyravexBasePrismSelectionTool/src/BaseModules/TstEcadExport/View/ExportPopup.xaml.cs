/*
 * Code-behind for a XAML-defined view that holds no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View
{
    /// <summary>
    /// Interaktionslogik für ExportPopup.xaml
    /// </summary>
    public partial class ExportPopup
    {
        public ExportPopup()
        {
            // Loads the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
