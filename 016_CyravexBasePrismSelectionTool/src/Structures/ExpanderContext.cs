/*
 * Expander contexts; Undefined is -1, so OrderList is 0.
 */
namespace Cyravex.Base.Prism.SelectionTool.Structures
{
    public enum ExpanderContext
    {
        Undefined = -1,
        OrderList,
        ProjectNavigation,
    }
}
