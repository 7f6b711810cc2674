// Missing from the first commit: V100's bus adapter parser (V100's ET 200SP converter calls it), written from V110's against the APC 1.0 model.
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Details;

/// <summary>
/// Parst die SimaticIM Information oder gibt aus dem Headmodul Schnittstelle die Busadapter zurück
/// </summary>
internal static class Et200SpBusAdapterParser
{
    /// <summary>
    /// Gets the bus adapter for the given head module
    /// TIA PortalV15 Export model is different than V151 version
    /// </summary>
    /// <param name="headModuleDeviceItem">head module device item</param>
    /// <returns></returns>
    public static IEnumerable<Article> GetBusAdapter(IDeviceItem headModuleDeviceItem)
    {
        // The older export layout is tried first; when it yields no article, the newer layout is
        // used.
        var busAdapterArticle = GetBusAdapterArticleTiaPortalV15OrOlder(headModuleDeviceItem);
        if (busAdapterArticle != null)
        {
            // The older layout holds at most one bus adapter.
            return busAdapterArticle.Yield();
        }

        return GetBusAdapterArticleTiaPortalV151OrNewer(headModuleDeviceItem);
    }

    // V151
    //SimaticIM Information in DeviceItem.Elements.TypeIdentifier
    private static IEnumerable<Article> GetBusAdapterArticleTiaPortalV151OrNewer(IDeviceItem headModuleDeviceItem)
    {
        // Items whose type identifier is empty, or that map to no article, are skipped, so the
        // result may be empty but never holds nulls.
        return headModuleDeviceItem.Elements.OfType<IDeviceItem>().Where(item => !string.IsNullOrEmpty(item.TypeIdentifier))
            .Select(TstStructureHelper.GetDeviceItemArticle).Where(a => a != null);
    }

    //TIA export V15.0 & V14
    // TypeIdentifier of First Interface color is set 
    // SimaticIM Information in CommunicationInterface.Elements.TypeIdentifier
    private static Article? GetBusAdapterArticleTiaPortalV15OrOlder(IDeviceItem headModuleDeviceItem)
    {
        // Only the first communication interface is read; with none, a null port is passed on to
        // the article lookup.
        var busAdapterInterface = headModuleDeviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault();
        var busAdapterPort = busAdapterInterface?.Elements.OfType<IDeviceItem>().FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier));
        return TstStructureHelper.GetDeviceItemArticle(busAdapterPort);
    }
}
