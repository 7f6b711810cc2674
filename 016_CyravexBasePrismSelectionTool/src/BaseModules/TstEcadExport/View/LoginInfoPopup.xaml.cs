/*
 * Code-behind for a XAML-defined view; construction only builds the declared markup.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.View
{
    /// <summary>
    /// Interaktionslogik für LoginInfoPopup.xaml
    /// </summary>
    public partial class LoginInfoPopup
    {
        public LoginInfoPopup()
        {
            // Without this call the view stays empty.
            InitializeComponent();
        }
    }
}
