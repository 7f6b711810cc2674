/*
 * Finds the power supply devices in a graph and filters them for selection against load feeders
 * and infeeds. GetAvailableSitops is the common source: it merges devices found directly by device
 * type with those found through ET200SP racks. The other public methods either look up a name or
 * the selected entry in that list, or narrow the list down. GetAllAvailableAndFittingPowerSupplies
 * first drops supplies already linked to a load feeder, then keeps those that pass the infeed
 * voltage and altitude check. The class holds no fields, and the list is rebuilt from the graph on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public static class SitopGetHelpers
    {
        public static IEnumerable<ISitopOption> GetAvailableSitops(ICpdServiceContainer? services)
        {
            ArgumentValidator.AssertNotNull(() => services);

            return GetAvailableSitops(services?.Backend.Graph);
        }

        public static IEnumerable<ISitopOption> GetAvailableSitops(IReadOnlyGraph? graph)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            var availableSitops = new List<ISitopOption>();
            var allDevices = graph.GetDevices();
            availableSitops.AddRange(GetAvailableSitopsInternal(allDevices));
            availableSitops.AddRange(SitopHelpersET200SP.GetAvailableSitopsFromET200SP(allDevices));
            // Entries that are SitopDevice instances sort by their device's full group path. Any
            // other entry gets a null key and comes first, and ties are then broken by name.
            return availableSitops
                .OrderBy(o => (o as SitopDevice)?.Device?.GetGroup().GetFullGroupPath(true))
                .ThenBy(d => d?.Name);
        }

        public static ISitopOption? GetSelectedSitop(IReadOnlyGraph? graph, IReadOnlyDevice? loadDevice)
        {
            ArgumentValidator.AssertNotNull(() => loadDevice);

            // The load stores the id of its linked supply under AssociatedSitopIdKey, and an id
            // that matches no available supply yields null.
            var sitopDeviceId = loadDevice.GetProperty(Constants.AssociatedSitopIdKey);
            return GetAvailableSitops(graph).FirstOrDefault(d => d.Device.Id.Equals(sitopDeviceId, StringComparison.Ordinal));
        }

        public static IEnumerable<ISitopOption> GetAllSitopsWhichAreNotLinkedToFeeder(ICpdServiceContainer? services, ICpdMainCircuitEnvironmentIec? mainCircuitEnvironmentIec)
        {
            ArgumentValidator.AssertNotNull(() => services);
            ArgumentValidator.AssertNotNull(() => mainCircuitEnvironmentIec);

            var availableSitops = GetAvailableSitops(services);

            // Load feeder groups are found with the IEC rules, so only feeders recognised that way
            // can mark a supply as used.
            var allLoadFeeders = services!.Backend.Graph.GetGroups().OfType<IReadOnlyExtensibleGroup>().Where(new IEC().IsLoadFeederGroup);

            var usedSitopIds = new List<string>();

            foreach (var loadFeeder in allLoadFeeders)
            {
                var loadFromLoadFeeder = mainCircuitEnvironmentIec!.GetFeeders(loadFeeder).FirstOrDefault()?.AssociatedLoad as ElectricalLoadIecModel;

                // Only a feeder whose first load is a power supply load counts, and the supply id
                // stored on that load's device is added to the used ids.
                if (loadFromLoadFeeder != null && loadFromLoadFeeder.IsPowerSupplyLoad)
                {
                    var device = services?.Backend.Graph.GetDevice(loadFromLoadFeeder.DeviceId);
                    usedSitopIds.Add(device?.GetProperty(Constants.AssociatedSitopIdKey)!);
                }
            }

            // The filter is deferred over the sorted list, so the used ids collected above are
            // applied when the result is enumerated.
            return availableSitops.Where(s => !usedSitopIds.Contains(s.Device.Id));
        }

        public static string? GetPhasesForPropertiesInUI(SitopProperties properties, CultureInfo culture)
        {
            ArgumentValidator.AssertNotNull(() => properties);
            ArgumentValidator.AssertNotNull(() => culture);

            var db = new DeviceDataSitop();
            // For example, a single-pole article that the device data lists as two-phase capable
            // shows as "1" followed by the localized SitopIsTwoPhaseSupported text, and any other
            // pole value is returned unchanged.
            if (properties.Pole == "1" && db.IsTwoPhaseCapable(properties.ArticleNumber))
            {
                var suffixText = TextProvider.GetText("SitopIsTwoPhaseSupported", culture);
                return $"{properties.Pole} {suffixText}";
            }
            return properties.Pole;
        }

        public static IEnumerable<ISitopOption> GetAllAvailableAndFittingPowerSupplies(
            ICpdServiceContainer? services,
            ICpdMainCircuitEnvironmentIec? mainCircuitEnvironmentIec,
            BaseNetVoltage voltage,
            int altitude)
        {
            ArgumentValidator.AssertNotNull(() => services);
            ArgumentValidator.AssertNotNull(() => mainCircuitEnvironmentIec);
            ArgumentValidator.AssertNotNull(() => voltage);

            var availableSitops = GetAllSitopsWhichAreNotLinkedToFeeder(services, mainCircuitEnvironmentIec);

            var db = new DeviceDataSitop();

            var availableAndFittingSitops = new List<ISitopOption>();

            foreach (var sitopOption in availableSitops)
            {
                var articleId = sitopOption.Article.Mlfb;
                // A single-pole article is checked on the phase voltage, and any other pole count on
                // the full net voltage.
                var poles = db.GetNumberOfPoles(articleId) == 1 ? Poles.One : Poles.DELTA;
                var result = db.CheckSitopForInfeed(articleId, voltage, poles, altitude);

                // Devices of the plain power supply type are kept even when the check reports a
                // failure reason.
                if (!result.HasFailureReason || sitopOption.Device.DeviceType.DeviceTypeId == SitopHelpers.PowerSupplyDeviceTypeId)
                {
                    availableAndFittingSitops.Add(sitopOption);
                }
            }
            return availableAndFittingSitops;
        }

        public static string? GetPowerSupplyName(ICpdServiceContainer? services, string deviceId)
        {
            ArgumentValidator.AssertNotNull(() => services);

            return GetNameFromAvailableSitops(GetAvailableSitops(services), deviceId);
        }

        public static string? GetPowerSupplyName(IReadOnlyGraph? graph, string deviceId)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            return GetNameFromAvailableSitops(GetAvailableSitops(graph), deviceId);
        }

        private static string? GetNameFromAvailableSitops(IEnumerable<ISitopOption>? availableSitops, string deviceId)
        {
            if (availableSitops == null)
                return null;

            // The name comes from the first supply whose device id equals deviceId, and no match
            // gives null.
            return availableSitops.FirstOrDefault(x => x.Device?.Id == deviceId)?.Name;
        }

        private static List<ISitopOption> GetAvailableSitopsInternal(IEnumerable<IReadOnlyDevice>? devices)
        {
            var availableSitops = new List<ISitopOption>();
            if (devices is not null)
            {
                // A device qualifies if its type id is in the SitopDeviceTypeId list or equals
                // PowerSupplyDeviceTypeId.
                foreach (var device in devices.Where(d => SitopHelpers.SitopDeviceTypeId.Any(s => s == d.DeviceType.DeviceTypeId) || d.DeviceType.DeviceTypeId == SitopHelpers.PowerSupplyDeviceTypeId))
                {
                    // Only the first installed article of each device is considered.
                    var installedArticle = device.GetArticles().First();

                    // special case for ET200SP PowerModule
                    if (installedArticle is IReadOnlyRack)
                    {
                        // use the power supply article from the rack
                        installedArticle = SitopHelpersET200SP.GetPowerSupplyArticleFromRack(device);
                        // A rack without a power supply article leaves the device out of the list.
                        if (installedArticle == null)
                            continue;
                    }
                    availableSitops.Add(new SitopDevice(device, installedArticle, true));
                }
            }

            return availableSitops;
        }
    }
}
