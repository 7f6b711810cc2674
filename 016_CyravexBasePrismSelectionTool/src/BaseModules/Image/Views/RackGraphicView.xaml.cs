/*
 * Constructing the view runs InitializeComponent to load its XAML-defined content.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    public partial class RackGraphicView
    {
        public RackGraphicView() => InitializeComponent();
    }
}
