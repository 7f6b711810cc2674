/*
 * The constructor loads this view's XAML markup; no state or handlers here.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    public partial class NetworkComponentsView
    {
        public NetworkComponentsView() => InitializeComponent();
    }
}
