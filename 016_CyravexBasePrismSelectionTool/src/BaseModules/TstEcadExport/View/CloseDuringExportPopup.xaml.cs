/*
 * Code-behind for a WPF view defined in XAML; its only logic is building that markup.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View
{
    /// <summary>
    /// Interaktionslogik für CloseDuringExportPopup.xaml
    /// </summary>
    public partial class CloseDuringExportPopup
    {
        public CloseDuringExportPopup()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
