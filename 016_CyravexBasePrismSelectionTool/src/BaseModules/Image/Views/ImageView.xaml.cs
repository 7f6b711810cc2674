/*
 * Code-behind that only calls InitializeComponent to build the XAML-declared view.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    public partial class ImageView
    {
        public ImageView() => InitializeComponent();
    }
}
