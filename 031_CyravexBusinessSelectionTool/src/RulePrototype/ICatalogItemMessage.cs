/*
 * A message that carries a catalog item's mode and a tooltip text id.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype;

public interface ICatalogItemMessage : IMessageBase
{
    CatalogItemMode ItemMode { get; }
    string ToolTipTextId { get; }
}
