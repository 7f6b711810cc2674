/*
 * Constructing the view loads its XAML layout; no other logic lives here.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views.ActionFields.Fields
{
    public partial class ColorActionFieldView
    {
        public ColorActionFieldView() => InitializeComponent();
    }
}
