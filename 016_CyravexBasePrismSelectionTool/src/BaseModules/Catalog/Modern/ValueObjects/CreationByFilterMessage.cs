/*
 * Catalog message that may carry a callback for creation by filter; the callback is optional and
 * stays null when omitted.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

internal class CreationByFilterMessage: CatalogMessage
{
    public CreationByFilterMessage(object sender, CatalogMetaInfos token, Action creationByFilterFunc = null) : base(sender, token)
    {
        CreationByFilterFunc = creationByFilterFunc;
    }

    public Action CreationByFilterFunc { get; }
}
