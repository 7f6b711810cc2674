/*
 * Fixed pair of a catalog item mode and the id of its tooltip text.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype;

public class CatalogItemMessage(CatalogItemMode mode, string toolTipTextId) : ICatalogItemMessage
{
    public CatalogItemMode ItemMode { get; } = mode;
    public string ToolTipTextId { get; } = toolTipTextId;
}
