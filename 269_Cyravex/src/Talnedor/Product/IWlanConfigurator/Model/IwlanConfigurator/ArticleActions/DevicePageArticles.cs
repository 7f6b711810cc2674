/*
 * Builds the device page's article list in a fixed order. The selected device comes first with
 * quantity 1, then its accessories. After that, for each radio interface, it yields every chosen
 * antenna with its accessories. If an interface still has unused antenna connections, it adds a
 * default indoor or outdoor antenna to cover them. Product lookups go through the ServiceWrapper's
 * ProductService, and the per-interface capacity and placement come from IwlanCalculationHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.ArticleActions
{
    internal sealed class DevicePageArticles : IArticleAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public DevicePageArticles(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        public IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            var devicePage = UserSelectionStructureHelper.GetPage(model, "DevicePage");
            var deviceComposition = IwlanStructureHelper.GetDeviceComposition(model, devicePage);
            var deviceOption = IwlanStructureHelper.GetDeviceOption(model, deviceComposition);
            // With no device selected, nothing is yielded at all, including antennas.
            if (!deviceOption.HasValue)
            {
                yield break;
            }

            yield return Tuple.Create(deviceOption.Value, 1);
            var accessories = IwlanStructureHelper.GetAccessories(model, deviceComposition);
            foreach (var tuple in accessories)
            {
                yield return Tuple.Create(tuple.Item1, tuple.Item2);
            }

            var interfaceList = IwlanStructureHelper.GetInterfaceList(model, deviceOption);
            // The list is materialised so that its count can be passed to GetAntennaCount as the
            // number of interfaces.
            var interfaces = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, interfaceList).ToList();
            foreach (var interfaceComposition in interfaces)
            {
                // Connection usage is tallied separately for each interface.
                var usedAntennaConnectionCount = 0;
                var antennaList = IwlanStructureHelper.GetAntennaListOption(model, interfaceComposition);
                var antennas = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaList);
                foreach (var antenna in antennas)
                {
                    var antennaOption = IwlanStructureHelper.GetAntennaOption(model, antenna);
                    // Empty antenna slots are skipped and use up no connections.
                    if (!antennaOption.HasValue)
                    {
                        continue;
                    }

                    yield return Tuple.Create(antennaOption.Value, 1);

                    accessories = IwlanStructureHelper.GetAccessories(model, antenna);
                    foreach (var tuple in accessories)
                    {
                        yield return Tuple.Create(tuple.Item1, tuple.Item2);
                    }

                    var antennaProperty =
                        _serviceWrapper.ProductService.GetPropertyValueById(antennaOption.Value,
                            "AntennaConnectionsCount");
                    // Each chosen antenna uses up as many connections as its own
                    // AntennaConnectionsCount reports.
                    usedAntennaConnectionCount += antennaProperty.AsInt();
                }

                // Remaining connections equal the per-interface share minus those used. For
                // example, a device with 4 connections and 2 interfaces gives each interface 2.
                // One antenna using 1 connection leaves 1, so a default antenna with quantity 1 is
                // added.
                var antennaCount = IwlanCalculationHelper.GetAntennaCount(_serviceWrapper.ProductService, deviceOption,
                    interfaces.Count) - usedAntennaConnectionCount;
                // When the chosen antennas use the full share or more, no default antenna is added
                // for this interface.
                if (antennaCount <= 0)
                {
                    continue;
                }

                var isIndoorDevice =
                    IwlanCalculationHelper.IsDeviceIndoor(deviceOption, _serviceWrapper.ProductService);
                // If the device's placement is unknown, the default antenna is not added.
                if (!isIndoorDevice.HasValue)
                {
                    continue;
                }

                // An indoor device gets the first article number; any other device gets the
                // second.
                var antennaMlfb = isIndoorDevice.Value
                    ? "6GK5795-1TN00-1AA0"
                    : "6GK5795-1TR10-0AA6";
                yield return Tuple.Create(antennaMlfb, antennaCount);
            }
        }
    }
}
