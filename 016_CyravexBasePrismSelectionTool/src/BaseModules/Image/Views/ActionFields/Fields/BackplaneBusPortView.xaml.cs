/*
 * Code-behind that builds this view from its XAML markup on construction.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views.ActionFields.Fields
{
    public partial class BackplaneBusPortView
    {
        public BackplaneBusPortView() => InitializeComponent();
    }
}
