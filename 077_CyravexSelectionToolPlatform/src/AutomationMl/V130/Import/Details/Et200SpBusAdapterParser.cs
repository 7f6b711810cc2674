/*
 * Finds the bus-adapter articles under an ET 200SP head-module device item. It first tries the
 * first device item with a type identifier inside the head's first communication interface. If
 * that gives no article, it falls back to every direct device-item child that has a type
 * identifier, mapping each one to an article.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Details;

internal static class Et200SpBusAdapterParser
{
    public static IEnumerable<Cyravex.Business.SelectionTool.Model.Article> GetBusAdapter(IDeviceItem headModuleDeviceItem)
    {
        var busAdapterArticleTiaPortalV15OrNewer = GetBusAdapterArticleTiaPortalV15OrOlder(headModuleDeviceItem);

        // A single article found under the communication interface takes precedence over the
        // direct children.
        if (busAdapterArticleTiaPortalV15OrNewer == null)
        {
            var busAdapter = GetBusAdapterArticleTiaPortalV151OrNewer(headModuleDeviceItem);
            return busAdapter;
        }

        return busAdapterArticleTiaPortalV15OrNewer.Yield();
    }

    private static IEnumerable<Cyravex.Business.SelectionTool.Model.Article> GetBusAdapterArticleTiaPortalV151OrNewer(IDeviceItem headModuleDeviceItem)
    {
        // Children without a type identifier are skipped, and children that map to no article are
        // dropped from the sequence.
        return headModuleDeviceItem.Elements.OfType<IDeviceItem>()
            .Where(item => !string.IsNullOrEmpty(item.TypeIdentifier))
            .Select(TstStructureHelper.GetDeviceItemArticle)
            .Where(a => a != null);
    }

    private static Cyravex.Business.SelectionTool.Model.Article GetBusAdapterArticleTiaPortalV15OrOlder(IDeviceItem headModuleDeviceItem)
    {
        // When there is no communication interface, the null-conditional passes a null item on to
        // GetDeviceItemArticle.
        var busAdapterItem = headModuleDeviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault()?.
            Elements.OfType<IDeviceItem>().
            FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier));

        return TstStructureHelper.GetDeviceItemArticle(busAdapterItem);
    }
}
