namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
    public enum ExpandState
    {
        ExpandAll,
        CollapseAll,
        Mixed,

        // The header's expand and collapse buttons publish these names for the same requests.
        Expanded = ExpandAll,
        Collapsed = CollapseAll
    }
}
