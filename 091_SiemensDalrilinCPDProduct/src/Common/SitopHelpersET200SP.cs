/*
 * Collects power supplies plugged into ET200SP stations. Each device whose type id equals the
 * ET200SP constant is inspected, and its first rack's slots at position 0 are searched for a Sitop
 * article. Each station with such an article yields one SitopDevice that wraps the station and
 * that article.
 */
namespace Siemens.Dalrilin.CPD.Product.Common;

using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;

public static class SitopHelpersET200SP
{
    public static IEnumerable<ISitopOption> GetAvailableSitopsFromET200SP(IEnumerable<IReadOnlyDevice> devices)
    {
        ArgumentValidator.AssertNotNull(() => devices);
        var result = new List<ISitopOption>();

        foreach (var device in GetAllET200SPDevices(devices))
        {
            var powerSupplyArticle = GetPowerSupplyArticleFromRack(device);

            if (powerSupplyArticle is not null)
            {
                result.Add(new SitopDevice(device, powerSupplyArticle, true));
            }
        }

        return result;
    }

    /// <summary>
    /// Only the first rack among the station's articles is searched. A missing rack or slot list
    /// gives an empty loop and a null result.
    /// </summary>
    public static IReadOnlyArticle GetPowerSupplyArticleFromRack(IReadOnlyDevice? stationDevice)
    {
        ArgumentValidator.AssertNotNull(() => stationDevice);

        foreach (var slot in stationDevice
                 .GetArticles()
                 .OfType<IReadOnlyRack>()
                 .FirstOrDefault()
                 ?.GetSlots()
                 .EmptyIfNull() ?? [])
        {
            // Only slots at position 0 are examined. A slot that is empty or holds a non-Sitop
            // article is passed over and the loop continues.
            if (slot.Position == 0)
            {
                var article = slot.GetPluggedArticle();

                if (article is not null && article.IsSitop())
                {
                    return article;
                }
            }
        }

        return null;
    }

    private static IEnumerable<IReadOnlyDevice> GetAllET200SPDevices(IEnumerable<IReadOnlyDevice> devices) => devices
        .Where(d => d.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId);
}
