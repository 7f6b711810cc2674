/*
 * Code-behind whose single constructor builds the view from its XAML markup.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    public partial class PluginGraphicView
    {
        public PluginGraphicView() => InitializeComponent();
    }
}
