namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
    public enum ExpandState
    {
        ExpandAll,
        CollapseAll,
        Mixed
    }
}
