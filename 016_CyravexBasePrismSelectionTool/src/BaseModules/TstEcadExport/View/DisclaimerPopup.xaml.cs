/*
 * Code-behind for a XAML-defined view whose constructor only loads the declared elements.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View
{
    /// <summary>
    /// Interaktionslogik für DisclaimerPopup.xaml
    /// </summary>
    public partial class DisclaimerPopup
    {
        public DisclaimerPopup()
        {
            // Without this call the view shows no content.
            InitializeComponent();
        }
    }
}
