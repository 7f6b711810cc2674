/*
 * Code-behind that builds the view from its markup and exposes the grid control that markup
 * declares.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views;

public partial class MasterView
{
    public MasterView() => this.InitializeComponent();

    public Controls.CompareGridView CompareGrid => this.CompareGridView;
}
