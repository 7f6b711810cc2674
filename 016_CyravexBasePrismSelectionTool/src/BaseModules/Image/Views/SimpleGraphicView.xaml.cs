/*
 * Code-behind that only loads its XAML layout when the view is constructed.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    public partial class SimpleGraphicView
    {
        public SimpleGraphicView() => InitializeComponent();
    }
}
