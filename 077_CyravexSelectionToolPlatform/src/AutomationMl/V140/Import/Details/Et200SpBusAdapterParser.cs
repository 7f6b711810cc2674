using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Details;

/// <summary>
/// Finds the bus adapter of a head module in both older and newer project layouts.
/// </summary>
internal static class Et200SpBusAdapterParser
{
    /// <summary>
    /// Tries the older layout first and falls back to the newer one only when that finds nothing,
    /// so a match is never reported twice.
    /// </summary>
    public static IEnumerable<Article?> GetBusAdapter(IDeviceItem headModuleDeviceItem)
    {
        var busAdapterArticle = GetBusAdapterArticleTiaPortalV15OrOlder(headModuleDeviceItem);
        return busAdapterArticle != null ? busAdapterArticle.Yield() : GetBusAdapterArticleTiaPortalV151OrNewer(headModuleDeviceItem);
    }

    /// <summary>
    /// May yield several articles if more than one subcomponent has a type identifier.
    /// </summary>
    private static IEnumerable<Article> GetBusAdapterArticleTiaPortalV151OrNewer(IDeviceItem headModuleDeviceItem)
    {
        return headModuleDeviceItem.Elements.OfType<IDeviceItem>()! // Get the subcomponents of the head module, e.g. bus-adapter and electronic module.
                                   .Where(item => !string.IsNullOrEmpty(item.TypeIdentifier)) // Only search for bus-adapter, electronic modul and power module have no type identifier. Only bus-adapter has one. 
                                   .Select(TstStructureHelper.GetDeviceItemArticle) // Return article of bus-adapter.
                                   .Where(a => a != null)!;
    }

    /// <summary>
    /// In older projects the bus adapter sits under the head module's first communication
    /// interface; a null item is passed on when none is found.
    /// </summary>
    private static Article? GetBusAdapterArticleTiaPortalV15OrOlder(IDeviceItem headModuleDeviceItem)
    {
        var communicationInterface = headModuleDeviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault();
        var deviceItem = communicationInterface?.Elements.OfType<IDeviceItem>().FirstOrDefault(item => !string.IsNullOrEmpty(item.TypeIdentifier));
        return TstStructureHelper.GetDeviceItemArticle(deviceItem);
    }
}
