/*
 * Provides static helpers that turn a selected device or antenna article number into the numbers
 * and decisions the IWLAN configurator needs. It builds a large thumbnail presenter and counts
 * radio interfaces and per-interface antenna connections from product properties. It also decides
 * whether an antenna may be offered for a device and whether a device is placed indoors. Every
 * lookup goes through IProductService, either passed in or resolved from the service locator, and
 * the filtering goes through IwlanFilterHelper. DevicePageArticles combines GetAntennaCount and
 * IsDeviceIndoor to work out how many default antennas fill unused connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Helper
{
    internal static class IwlanCalculationHelper
    {
        public static IGraphicPresenterArea? CreateImage(ISolutionGraph? solutionGraph, IProductService productService,
            string? mlfb)
        {
            // A null or empty article number returns null before any graphic meta information is
            // built.
            if (string.IsNullOrEmpty(mlfb))
            {
                return null;
            }

            var graphicMetaInfos =
                new GraphicMetaInfos(solutionGraph, productService, ImageTypes.ThumbnailLarge);
            return GraphicPresenterFactory.GetGraphicPresenter(mlfb, graphicMetaInfos);
        }

        /// <summary>
        /// Returns the antenna connections available to each radio interface. It is zero when no
        /// device is chosen, there are no interfaces, the device reports an internal antenna count,
        /// or it reports no connection count. Checking for zero interfaces first also keeps the
        /// division below from running with a zero divisor.
        /// </summary>
        public static int GetAntennaCount(IProductService productService,
            UserSelectionConfiguratorOptionalString deviceOption, int interfaceCount)
        {
            if (!deviceOption.HasValue)
            {
                return 0;
            }

            if (interfaceCount == 0)
            {
                return 0;
            }

            var internalAntennaCountProperty = productService.GetPropertyValueById(deviceOption.Value,
                "AntennaInternalCount");
            // Only the presence of the internal-count property matters here, not its value, so a
            // device that reports internal antennas gets no external connections counted.
            if (!internalAntennaCountProperty.IsNull)
            {
                return 0;
            }

            var connectedAntennaCountProperty = productService.GetPropertyValueById(deviceOption.Value,
                "AntennaConnectionsCount");
            if (connectedAntennaCountProperty.IsNull)
            {
                return 0;
            }

            // Integer division: 4 connections over 2 interfaces gives 2, while 3 connections over
            // 2 interfaces gives 1.
            return connectedAntennaCountProperty.AsInt() / interfaceCount;
        }

        public static int GetInterfaceCount(UserSelectionConfiguratorOptionalString deviceOption)
        {
            // A hidden device option counts as zero interfaces even when it still holds a value.
            if (!deviceOption.Visible || !deviceOption.HasValue)
            {
                return 0;
            }

            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            return GetInterfaceCountInternal(deviceOption, productService);
        }

        private static int GetInterfaceCountInternal(UserSelectionConfiguratorOptionalString deviceOption,
            IProductService productService)
        {
            var radioCardsProperty =
                productService.GetPropertyValueById(deviceOption.Value, "RadioCardsCount");
            // A null property reference falls back to 0 interfaces.
            return radioCardsProperty?.AsInt() ?? 0;
        }

        /// <summary>
        /// An antenna is enabled only when one of its article group names contains
        /// "IWlanAntennaGroup". If the antenna can only be mounted directly, the device must also
        /// support direct mounting with a matching connection type. A null model or product service
        /// throws.
        /// </summary>
        public static bool IsAntennaEnabled(IGraph model, IProductService productService,
            Dictionary<string, List<RadioLicenceObject>> radioLicences, UserSelectionConfiguratorOptionalString deviceOption,
            UserSelectionConfiguratorComposition antennaListElement, string antennaMlfb)
        {
            ArgumentNullException.ThrowIfNull(model);
            ArgumentNullException.ThrowIfNull(productService);

            var articleGroupNames = productService.GetArticleGroupNames(antennaMlfb);
            // This is a substring match, so any group whose name contains the text qualifies.
            var isAntennaGroup = articleGroupNames.Any(g => g.Contains("IWlanAntennaGroup"));
            if (!isAntennaGroup)
            {
                return false;
            }

            // Antennas that also allow other mounting types skip the device compatibility check
            // entirely.
            if (IsAntennaOnlyAvailableForDirectMounting(productService, antennaMlfb) &&
                !CanMountDirectly(productService, deviceOption, antennaMlfb))
            {
                return false;
            }

            return true;
        }

        private static bool CanMountDirectly(IProductService productService,
            UserSelectionConfiguratorOptionalString deviceOption, string antennaMlfb)
        {
            // Both checks use the device's selected article number, and both must pass.
            return IwlanFilterHelper.IsDirectMountingEnabled(productService, deviceOption.Value) &&
                   EqualsAntennaConnectionType(productService, deviceOption.Value, antennaMlfb);
        }

        private static bool EqualsAntennaConnectionType(IProductService productService, string deviceMlfb,
            string antennaMlfb)
        {
            // The filter receives a one-item list, so a non-empty result means this single antenna
            // matched the device's connection type.
            var filteredAntennas = IwlanFilterHelper.FilterByAntennaConnectionType(productService, deviceMlfb,
                new List<string> { antennaMlfb });
            return filteredAntennas.Any();
        }

        private static bool IsAntennaOnlyAvailableForDirectMounting(IProductService productService, string antennaMlfb)
        {
            var filteredAntennas = IwlanFilterHelper.FilterByAntennaMontageTypeIsOnlyDirect(productService,
                new List<string> { antennaMlfb });
            return filteredAntennas.Any();
        }

        /// <summary>
        /// Returns null when no device is selected, true when the indoor placement filter keeps the
        /// device, and false otherwise.
        /// </summary>
        public static bool? IsDeviceIndoor(UserSelectionConfiguratorOptionalString? deviceOption,
            IProductService productService)
        {
            if (deviceOption == null || !deviceOption.HasValue)
            {
                return null;
            }

            var filteredDevices = IwlanFilterHelper.FilterByPlacement(productService, new List<string>
                    { deviceOption.Value },
                "IwlanConfigurator.Placement.Indoor");
            return filteredDevices.Any();
        }
    }
}
