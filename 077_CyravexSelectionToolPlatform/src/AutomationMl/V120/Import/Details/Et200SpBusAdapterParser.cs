/*
 * Finds the bus adapter articles attached to a head module item in imported AutomationML. First it
 * looks for an adapter under the head module's first communication interface, which gives at most
 * one article. Otherwise it resolves every direct child device item that has a type identifier and
 * drops those that yield no article.
 */
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Details;

internal static class Et200SpBusAdapterParser
{
    public static IEnumerable<Cyravex.Business.SelectionTool.Model.Article> GetBusAdapter(IDeviceItem headModuleDeviceItem)
    {
        var busAdapterV15 = GetBusAdapterArticleTiaPortalV15OrOlder(headModuleDeviceItem);

        if (busAdapterV15 is not null)
        {
            return busAdapterV15.Yield();
        }

        // This query is deferred, so the articles are resolved again each time the result is
        // enumerated.
        return GetBusAdapterArticleTiaPortalV151OrNewer(headModuleDeviceItem);
    }

    private static IEnumerable<Cyravex.Business.SelectionTool.Model.Article> GetBusAdapterArticleTiaPortalV151OrNewer(IDeviceItem headModuleDeviceItem)
    {
        return headModuleDeviceItem.Elements.OfType<IDeviceItem>()
            .Where(item => !string.IsNullOrEmpty(item.TypeIdentifier))
            .Select(TstStructureHelper.GetDeviceItemArticle)
            .Where(a => a is not null);
    }

    private static Cyravex.Business.SelectionTool.Model.Article GetBusAdapterArticleTiaPortalV15OrOlder(IDeviceItem headModuleDeviceItem)
    {
        var busAdapterCommunicationInterface = headModuleDeviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault();
        // Only the first communication interface and its first item with a non-empty type
        // identifier are considered. When none exists, null is passed to GetDeviceItemArticle, and
        // its result decides whether the fallback runs.
        var busAdapter = busAdapterCommunicationInterface?.Elements.OfType<IDeviceItem>()
                                                          .FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier));
        return TstStructureHelper.GetDeviceItemArticle(busAdapter);
    }
}
