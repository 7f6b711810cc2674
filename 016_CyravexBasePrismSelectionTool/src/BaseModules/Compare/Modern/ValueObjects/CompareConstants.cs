/*
 * Lists the property scopes a comparison can show: Top20 or All.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

internal class CompareConstants
{
    public enum Properties
    {
        Top20,
        All
    }
}
