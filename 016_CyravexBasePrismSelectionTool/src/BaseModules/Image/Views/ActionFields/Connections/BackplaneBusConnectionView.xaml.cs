/*
 * Code-behind whose constructor only loads this view's XAML-defined layout through
 * InitializeComponent.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views.ActionFields.Connections
{
    public partial class BackplaneBusConnectionView
    {
        public BackplaneBusConnectionView() => InitializeComponent();
    }
}
