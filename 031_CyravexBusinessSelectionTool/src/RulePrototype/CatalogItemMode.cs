/*
 * Lists the three states a catalog item can take in a message.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype;

public enum CatalogItemMode
{
    Removed,
    Enabled,
    Disabled
}
