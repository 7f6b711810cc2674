/*
 * Code-behind for a XAML-defined view whose behaviour comes entirely from its markup.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View
{
    /// <summary>
    /// Interaktionslogik für QuadatoExportPropertyViewerPopup.xaml
    /// </summary>
    public partial class QuadatoExportPropertyViewerPopup
    {
        public QuadatoExportPropertyViewerPopup()
        {
            // Builds the XAML content so the view has elements to display.
            InitializeComponent();
        }
    }
}
