using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Constants;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.ValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers
{

    public static class TelecontrolHelper
    {

        #region public methods

        /// <summary>
        /// Retrives Controllers
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> GetControllers()
        {
            return new List<string>()
            {
                "S7_1200",
                "ET200_SP",
                "S7_1500",
                "S7_300",
                "S7_400",
                "CompactRtu3000C"
            };
        }

        /// <summary>
        /// Retrives a list of network types of a given controller and given protocol
        /// </summary>
        /// <param name="deviceType">The device/controller</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>All network types of the given parameters; otherwise: empty list</returns>
        public static IEnumerable<string> GetNetworkTypes(string deviceType, string protocol)
        {
            return deviceType switch
            {
                "S7_1200" => GetProtocolNetworkTypeValues(protocol, S71200Constants.ProtocolToNetworkType),
                "S7_1500" => GetProtocolNetworkTypeValues(protocol, S71500Constants.ProtocolToNetworkType),
                "S7_300" => GetProtocolNetworkTypeValues(protocol, S7300Constants.ProtocolToNetworkType),
                "S7_400" => GetProtocolNetworkTypeValues(protocol, S7400Constants.ProtocolToNetworkType),
                "ET200_SP" => GetProtocolNetworkTypeValues(protocol, Et200SpConstants.ProtocolToNetworkType),
                _ => []
            };
        }

        private static IEnumerable<string> GetProtocolNetworkTypeValues(string protocol, IReadOnlyDictionary<string, IEnumerable<string>> protocolNetworkTypes)
        {
            if (!protocolNetworkTypes.TryGetValue(protocol, out var networkType))
            {
                return [];
            }

            return networkType;
        }

        /// <summary>
        /// Gets the RTU types. It depends on protocol.
        /// </summary>
        /// <param name="connectionOption">The connection option.</param>
        /// <returns>A list of different rtu types</returns>
        public static IEnumerable<string> GetRtuTypeValues(UserSelectionConfiguratorOptionalString connectionOption)
        {
            if (!connectionOption.HasValue)
            {
                return [];
            }

            return connectionOption.Value switch
            {
                "TelecontrolConfigurator.CompactRtuOptions.RtuExternalRouter" => GetRtuTypeExternalRouter(),
                "TelecontrolConfigurator.CompactRtuOptions.RtuInternalModem" => GetRtuTypeMobileRouter(),
                _ => [],
            };
        }
        /// <summary>
        /// Retrieves rtu type MOBILE_ROUTERs
        /// </summary>
        private static IEnumerable<string> GetRtuTypeMobileRouter()
        {
            // The RTU with the internal modem (CompactRtuConstants: no network types of its own, antennas in Constants.CompactRtusToAntenna).
            return new[] { "6NH3112-5BB00-0XX0" };
        }

        /// <summary>
        /// Retrieves rtu type EXTERNAL_ROUTERs
        /// </summary>
        private static IEnumerable<string> GetRtuTypeExternalRouter()
        {
            // The RTU for an external router (CompactRtuDeviceCreator's fixed article for that option).
            return new[] { "6NH3112-0BB00-0XX0" };
        }


        /// <summary>
        /// Set a defined amount of list element including the mlfb configurations
        /// </summary>
        /// <param name="core">configurator core which will be comming the changes</param>
        /// <param name="model">The configurator model</param>
        /// <param name="compositionModel">The configurator model</param>
        /// <param name="accessoryMlfbList">The accessory mlfb list</param>
        public static void SetAntennaAccessories(IUserSelectionConfiguratorCore core, IGraph model, UserSelectionConfiguratorComposition compositionModel, List<string> accessoryMlfbList)
        {
            // Get Model: Path = Page/Element
            var listElementModel = compositionModel as UserSelectionConfiguratorListElement;
            if (listElementModel == null)
            {
                return;
            }

            var mlfbCollectionList = TelecontrolConfiguratorStructureHelper.GetAntennaItemAntennasAccessoriesList(model, listElementModel);
            var oldListElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, mlfbCollectionList).ToList();
            foreach (var oldListElement in oldListElements)
            {
                core.RemoveListElement(oldListElement);
            }

            var accessoryMlfbs = accessoryMlfbList?.ToList();
            if (accessoryMlfbs == null)
            {
                return;
            }
            for (int i = 0; i < accessoryMlfbs.Count; i++)
            {
                core.AddNewListElement(mlfbCollectionList);
            }

            var mlfbCollection = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, mlfbCollectionList).ToList();
            for (int i = 0; i < accessoryMlfbs.Count; i++)
            {
                TelecontrolConfiguratorStructureHelper.GetAntennaAccessoryMlfbOption(model, mlfbCollection[i]).Value = accessoryMlfbList[i];
            }
        }

        /// <summary>
        /// Gets the unit values for unit selection
        /// </summary>
        /// <param name="controller">The controller</param>
        /// <param name="protocol">The protocol</param>
        /// <param name="telecontrolComponentOption">The component</param>
        /// <param name="networkType">The networkType</param>
        /// <param name="serviceWrapperProductService">The service</param>
        /// <returns>All available entries in unit dropdown.</returns>
        public static IEnumerable<string> GetUnitDeviceValues(UserSelectionConfiguratorOptionalString controller,
            UserSelectionConfiguratorOptionalString protocol,
            UserSelectionConfiguratorOptionalString telecontrolComponentOption,
            UserSelectionConfiguratorOptionalString networkType,
            IProductService serviceWrapperProductService)
        {
            if ((!networkType.HasValue) || !controller.HasValue)
            {
                return [];
            }
            if (controller.Value == "CompactRtu3000C")
            {

                return CompactRtuConstants.NetworkTypeToNetworkComponent.TryGetValue(networkType.Value, out var entries) ? entries : [];
            }

            return controller.Value switch
            {
                "S7_1200" => S71200Constants.GetNetworkComponents(networkType, protocol),
                "ET200_SP" => Et200SpConstants.GetNetworkComponents(networkType, protocol),
                "S7_1500" => S71500Constants.GetNetworkComponents(networkType),
                "S7_300" => S7300Constants.GetNetworkComponents(networkType),
                "S7_400" => S7400Constants.GetNetworkComponents(networkType),
                _ => [],
            };
        }

        #endregion
    }
}
