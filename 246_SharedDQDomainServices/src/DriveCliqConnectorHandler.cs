/*
 * Works out which DriveCliq connector types each end of a cable may have, so that it mates with
 * the device port or accessory at that end. The cable can be a basic cable, a first extension
 * cable or a second extension cable. Each public method returns a pair of candidate lists:
 * module-end first, motor-end second. A device port's connector is found in the endpoint list, and
 * an accessory's connector in the accessory list. Either one is then turned into its mating plug
 * or socket through a static pairing table. Callers can chain the cables by passing a chosen
 * motor-end connector of one cable in as the constraint for the next cable's module end.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Shared.DQ.DomainServices
{
    public class DriveCliqConnectorHandler
    {
        /// <summary>
        /// Symmetric plug-to-socket table: each connector maps to the opposite gender of the same
        /// family and protection rating, and back again. Connectors not listed, such as None, have
        /// no entry, so GetCompatibleConnectorPair turns them into None.
        /// </summary>
        private static readonly IDictionary<DriveCliqConnector, DriveCliqConnector> _connectorPairLookupTable
            = new Dictionary<DriveCliqConnector, DriveCliqConnector>
            {
                { DriveCliqConnector.RJ45PlugIP20, DriveCliqConnector.RJ45SocketIP20 },
                { DriveCliqConnector.RJ45SocketIP20, DriveCliqConnector.RJ45PlugIP20 },
                { DriveCliqConnector.RJ45PlugIP67, DriveCliqConnector.RJ45SocketIP67 },
                { DriveCliqConnector.RJ45SocketIP67, DriveCliqConnector.RJ45PlugIP67 },
                { DriveCliqConnector.M12PlugIP67, DriveCliqConnector.M12SocketIP67 },
                { DriveCliqConnector.M12SocketIP67, DriveCliqConnector.M12PlugIP67 },
                { DriveCliqConnector.M17FullThreadPlugIP67, DriveCliqConnector.M17FullThreadSocketIP67 },
                { DriveCliqConnector.M17FullThreadSocketIP67, DriveCliqConnector.M17FullThreadPlugIP67 },
                { DriveCliqConnector.M17SpeedConnectPlugIP67, DriveCliqConnector.M17SpeedConnectSocketIP67 },
                { DriveCliqConnector.M17SpeedConnectSocketIP67, DriveCliqConnector.M17SpeedConnectPlugIP67 },
                { DriveCliqConnector.IxPlugIP20, DriveCliqConnector.IxSocketIP20 },
                { DriveCliqConnector.IxSocketIP20, DriveCliqConnector.IxPlugIP20 }
            };

        /// <summary>
        /// Searched by Id with FirstOrDefault, so only the first endpoint with a given Id counts.
        /// The sequence is stored as given and enumerated again on every lookup.
        /// </summary>
        private readonly IEnumerable<DriveCliqEndpoint> _endpoints;
        /// <summary>
        /// Searched by accessory Type with FirstOrDefault, so only the first accessory of each type
        /// is used.
        /// </summary>
        private readonly IEnumerable<DriveCliqAccessory> _driveCliqAccessories;

        public DriveCliqConnectorHandler(IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqAccessory> driveCliqAccessories)
        {
            _endpoints = endpoints;
            _driveCliqAccessories = driveCliqAccessories;
        }

        /// <summary>
        /// Unlike GetDriveCliqConnectorByPort, this returns the port's own connector rather than
        /// its mate, and it applies no "NotSelectedId" check. It returns None when the device or
        /// port is not found.
        /// </summary>
        public DriveCliqConnector GetDriveCliqConnectorOfEndpoint(string deviceId, Port port)
        {
            return _endpoints.FirstOrDefault(x => x.Id == deviceId)?.Ports.FirstOrDefault(x => x.Port == port)?.Connector ?? DriveCliqConnector.None;
        }

        /// <summary>
        /// The module end gets a single connector that mates with the module port. The motor-end
        /// list depends on the configuration option, the selected bushing accessory and the first
        /// extension connector type.
        /// </summary>
        public (List<DriveCliqConnector>, List<DriveCliqConnector>) GetDriveCliqConnectorsForBasicCable(
            string moduleEndDeviceId,
            Port moduleEndPort,
            string motorEndDeviceId,
            Port motorEndPort,
            CableConfigurationOptions selectedConfigurationOption,
            DriveCliqAccessoryType? selectedBushingCableConnectorType = null,
            DriveCliqExtensionConnectorType? selected1StConnectorType = null)
        {
            var moduleEndConnector = GetDriveCliqConnectorByPort(moduleEndDeviceId, moduleEndPort);
            var motorEndConnectors = GetBasicCableMotorEndConnectors(
                motorEndDeviceId,
                motorEndPort,
                selectedConfigurationOption,
                selectedBushingCableConnectorType,
                selected1StConnectorType
                );
            return (new List<DriveCliqConnector> { moduleEndConnector }, motorEndConnectors);
        }

        /// <summary>
        /// The module end is constrained by the bushing accessory's motor-end connector, or by
        /// basicCableMotorEndConnector when that is supplied. The motor end is either the motor
        /// port's mate or the second connector type's candidates, depending on the option.
        /// </summary>
        public (List<DriveCliqConnector>, List<DriveCliqConnector>) GetDriveCliqConnectorsForFirstExtensionCable(
            string motorEndDeviceId,
            Port motorEndPort,
            CableConfigurationOptions selectedConfigurationOption,
            DriveCliqAccessoryType? selectedBushingCableConnectorType,
            DriveCliqExtensionConnectorType? selected1StConnectorType,
            DriveCliqExtensionConnectorType? selected2NdConnectorType,
            DriveCliqConnector? basicCableMotorEndConnector = null)
        {
            var moduleEndConnectors = Get1StExtensionModuleEndConnectors(
                selectedConfigurationOption, 
                selectedBushingCableConnectorType,
                basicCableMotorEndConnector,
                selected1StConnectorType);

            var motorEndConnectors = Get1StExtensionMotorEndConnectors(
                selectedConfigurationOption,
                motorEndDeviceId,
                motorEndPort,
                selected2NdConnectorType);

            return (moduleEndConnectors, motorEndConnectors);
        }

        /// <summary>
        /// The module end is built only for Direct_Basic and Extension_2Cables. The motor end
        /// always holds one entry, which is None when the motor port cannot be resolved.
        /// </summary>
        public (List<DriveCliqConnector>, List<DriveCliqConnector>) GetDriveCliqConnectorsForSecondExtensionCable(
            string motorEndDeviceId,
            Port motorEndPort,
            CableConfigurationOptions selectedConfigurationOption,
            DriveCliqExtensionConnectorType? selected2NdConnectorType,
            DriveCliqConnector? firstExtensionCableMotorEndConnector = null)
        {
            var moduleEndConnectors = Get2NdExtensionModuleEndConnectors(
                selectedConfigurationOption,
                selected2NdConnectorType,
                firstExtensionCableMotorEndConnector);

            var motorEndConnector = GetDriveCliqConnectorByPort(motorEndDeviceId, motorEndPort);

            return (moduleEndConnectors, new List<DriveCliqConnector> { motorEndConnector });
        }

        /// <summary>
        /// Returns the connector a cable needs in order to plug into the given port, not the port's
        /// own connector. For example, a port fitted with RJ45SocketIP20 yields RJ45PlugIP20. The
        /// "NotSelectedId" sentinel, an unknown device, an unknown port and an unpaired connector
        /// all produce None.
        /// </summary>
        private DriveCliqConnector GetDriveCliqConnectorByPort(string deviceId, Port port)
        {
            if (deviceId == "NotSelectedId")
            {
                return DriveCliqConnector.None;
            }

            var driveCliqConnector = _endpoints.FirstOrDefault(x => x.Id == deviceId)?.Ports.FirstOrDefault(x => x.Port == port)?.Connector ?? DriveCliqConnector.None;

            return GetCompatibleConnectorPair(driveCliqConnector);
        }

        /// <summary>
        /// Returns None for any connector without a table entry, including None itself, so the
        /// result never throws.
        /// </summary>
        private DriveCliqConnector GetCompatibleConnectorPair(DriveCliqConnector driveCliqConnector)
        {
            if (_connectorPairLookupTable.ContainsKey(driveCliqConnector))
            {
                return _connectorPairLookupTable[driveCliqConnector];
            }

            return DriveCliqConnector.None;
        }

        /// <summary>
        /// Gives the flange candidates, excluding only the connector that would clash with the
        /// given one. M12SocketIP67 gives only M12PlugIP67, and M12PlugIP67 gives only
        /// M12SocketIP67. Null or any non-M12 value falls to the else branch and gives both M12
        /// genders.
        /// </summary>
        private IEnumerable<DriveCliqConnector> GetConnectorTypesForMountingFlange(DriveCliqConnector? connectorType)
        {
            if (connectorType == DriveCliqConnector.M12SocketIP67)
            {
                yield return DriveCliqConnector.M12PlugIP67;
                yield break;
            }

            // Reached only when the input was not M12SocketIP67, because the branch above stops
            // the iteration with yield break.
            if (connectorType == DriveCliqConnector.M12PlugIP67)
            {
                yield return DriveCliqConnector.M12SocketIP67;
            }
            else
            {
                yield return DriveCliqConnector.M12SocketIP67;
                yield return DriveCliqConnector.M12PlugIP67;
            }
        }

        /// <summary>
        /// With no cable-end constraint, each supported extension type yields both genders of its
        /// family. Any other type, for example Bushing, yields nothing. With a constraint, only its
        /// mate is yielded, and the connector type is then ignored.
        /// </summary>
        private IEnumerable<DriveCliqConnector> GetConnectorTypesForExtensionConnector(DriveCliqExtensionConnectorType connectorType, DriveCliqConnector? cableEndConnectorType)
        {
            if (cableEndConnectorType is null)
            {
                switch (connectorType)
                {
                    case DriveCliqExtensionConnectorType.DE:
                        yield return DriveCliqConnector.M17FullThreadSocketIP67;
                        yield return DriveCliqConnector.M17FullThreadPlugIP67;
                        break;
                    case DriveCliqExtensionConnectorType.DC:
                        yield return DriveCliqConnector.M12SocketIP67;
                        yield return DriveCliqConnector.M12PlugIP67;
                        break;
                    case DriveCliqExtensionConnectorType.DD:
                        yield return DriveCliqConnector.IxPlugIP20;
                        yield return DriveCliqConnector.IxSocketIP20;
                        break;
                }
            }
            else
            {
                // Yields exactly one item, which is None if the supplied connector has no pair.
                yield return GetCompatibleConnectorPair(cableEndConnectorType.Value);
            }
        }

        /// <summary>
        /// Returns an empty list for any option not handled below, and also for extension options
        /// when no first connector type is selected.
        /// </summary>
        private List<DriveCliqConnector> GetBasicCableMotorEndConnectors(
            string motorEndDeviceId,
            Port motorEndPort,
            CableConfigurationOptions selectedConfigurationOption,
            DriveCliqAccessoryType? selectedBushingCableConnectorType,
            DriveCliqExtensionConnectorType? selected1StConnectorType)
        {
            switch (selectedConfigurationOption)
            {
                case CableConfigurationOptions.Basic:
                    var connector = GetDriveCliqConnectorByPort(motorEndDeviceId, motorEndPort);
                    var connectors = new List<DriveCliqConnector>() { connector };
                    // The mate is M12SocketIP67 only when the port itself has M12PlugIP67. In that
                    // case IxSocketIP20 is offered as a second choice.
                    if (connector == DriveCliqConnector.M12SocketIP67)
                    {
                        connectors.Add(DriveCliqConnector.IxSocketIP20);
                    }
                    return connectors;
                case CableConfigurationOptions.UTurn_Basic:
                case CableConfigurationOptions.Direct_Basic:
                    // Uses the accessory's module-end connector, because the basic cable's motor
                    // end plugs into that side of the accessory. A null selection matches only an
                    // accessory whose Type is null.
                    var connectorFromDriveCliqAccessory = _driveCliqAccessories.FirstOrDefault(x => x.Type == selectedBushingCableConnectorType)?.ModuleEndConnector ?? DriveCliqConnector.None;
                    connectorFromDriveCliqAccessory = GetCompatibleConnectorPair(connectorFromDriveCliqAccessory);
                    // None here covers both a missing accessory and an unpaired connector. Either
                    // case falls back to both M12 genders.
                    if (connectorFromDriveCliqAccessory == DriveCliqConnector.None)
                    {
                        return GetConnectorTypesForMountingFlange(null).ToList();
                    }
                    return new List<DriveCliqConnector> { connectorFromDriveCliqAccessory }; ;
                case CableConfigurationOptions.Extension_1Cable:
                case CableConfigurationOptions.Extension_2Cables:
                    if (selected1StConnectorType.HasValue)
                    {
                        if (selected1StConnectorType != DriveCliqExtensionConnectorType.Bushing)
                        {
                            return GetConnectorTypesForExtensionConnector(selected1StConnectorType.Value, null).ToList();
                        }
                        else
                        {
                            // For Bushing, the first CabinetBushing accessory is used, whatever
                            // selectedBushingCableConnectorType holds.
                            var connectorFromBushing = _driveCliqAccessories.FirstOrDefault(x => x.Type == DriveCliqAccessoryType.CabinetBushing)?.ModuleEndConnector ?? DriveCliqConnector.None;
                            connectorFromBushing = GetCompatibleConnectorPair(connectorFromBushing);
                            return new List<DriveCliqConnector> { connectorFromBushing };
                        }
                    }
                    break;
            }
            return new List<DriveCliqConnector>();
        }

        /// <summary>
        /// This mirrors the basic-cable motor-end logic, but reads the accessory's motor-end side
        /// and can be narrowed by the basic cable's chosen motor-end connector. Basic and unhandled
        /// options give an empty list.
        /// </summary>
        private List<DriveCliqConnector> Get1StExtensionModuleEndConnectors(
            CableConfigurationOptions selectedConfigurationOption,
            DriveCliqAccessoryType? selectedBushingCableConnectorType,
            DriveCliqConnector? basicCableMotorEndConnector,
            DriveCliqExtensionConnectorType? selected1StConnectorType)
        {
            switch (selectedConfigurationOption)
            {
                case CableConfigurationOptions.UTurn_Basic:
                case CableConfigurationOptions.Direct_Basic:
                    // The accessory's MotorEndConnector is mated, because the first extension
                    // continues from the accessory's motor side.
                    var connectorFromDriveCliqAccessory = _driveCliqAccessories.FirstOrDefault(x => x.Type == selectedBushingCableConnectorType)?.MotorEndConnector ?? DriveCliqConnector.None;
                    connectorFromDriveCliqAccessory = GetCompatibleConnectorPair(connectorFromDriveCliqAccessory);
                    if (connectorFromDriveCliqAccessory == DriveCliqConnector.None)
                    {
                        // Here the flange fallback is narrowed by the basic cable's motor-end
                        // connector. For example, M12SocketIP67 leaves only M12PlugIP67.
                        return GetConnectorTypesForMountingFlange(basicCableMotorEndConnector).ToList();
                    }
                    return new List<DriveCliqConnector> { connectorFromDriveCliqAccessory }; ;
                case CableConfigurationOptions.Extension_1Cable:
                case CableConfigurationOptions.Extension_2Cables:
                    if (selected1StConnectorType.HasValue)
                    {
                        if (selected1StConnectorType != DriveCliqExtensionConnectorType.Bushing)
                        {
                            // When basicCableMotorEndConnector is set, the result is just its
                            // mate, so the selected type no longer widens the list.
                            return GetConnectorTypesForExtensionConnector(selected1StConnectorType.Value, basicCableMotorEndConnector).ToList();
                        }
                        else
                        {
                            var connectorFromBushing = _driveCliqAccessories.FirstOrDefault(x => x.Type == DriveCliqAccessoryType.CabinetBushing)?.MotorEndConnector ?? DriveCliqConnector.None;
                            connectorFromBushing = GetCompatibleConnectorPair(connectorFromBushing);
                            return new List<DriveCliqConnector> { connectorFromBushing };
                        }
                    }
                    break;
            }
            return new List<DriveCliqConnector>();
        }

        /// <summary>
        /// UTurn_Basic and Extension_1Cable end this cable at the motor, so it must mate with the
        /// motor port. Direct_Basic and Extension_2Cables end it at a second connector or bushing,
        /// and a second extension cable follows.
        /// </summary>
        private List<DriveCliqConnector> Get1StExtensionMotorEndConnectors(
            CableConfigurationOptions selectedConfigurationOption,
            string motorEndDeviceId,
            Port motorEndPort,
            DriveCliqExtensionConnectorType? selected2NdConnectorType)
        {
            switch (selectedConfigurationOption)
            {
                case CableConfigurationOptions.UTurn_Basic:
                case CableConfigurationOptions.Extension_1Cable:
                    var driveCliqConnector = GetDriveCliqConnectorByPort(motorEndDeviceId, motorEndPort);
                    return new List<DriveCliqConnector> { driveCliqConnector };
                case CableConfigurationOptions.Direct_Basic:
                case CableConfigurationOptions.Extension_2Cables:
                    if (selected2NdConnectorType.HasValue)
                    {
                        if (selected2NdConnectorType != DriveCliqExtensionConnectorType.Bushing)
                        {
                            return GetConnectorTypesForExtensionConnector(selected2NdConnectorType.Value, null).ToList();
                        }
                        else
                        {
                            // Reads the bushing's ModuleEndConnector, because this cable end plugs
                            // into the bushing's module side.
                            var connectorFromBushing = _driveCliqAccessories.FirstOrDefault(x => x.Type == DriveCliqAccessoryType.CabinetBushing)?.ModuleEndConnector ?? DriveCliqConnector.None;
                            connectorFromBushing = GetCompatibleConnectorPair(connectorFromBushing);
                            return new List<DriveCliqConnector> { connectorFromBushing };
                        }
                    }
                    break;
            }
            return new List<DriveCliqConnector>();
        }

        /// <summary>
        /// Options other than Direct_Basic and Extension_2Cables, or a null second connector type,
        /// give an empty list.
        /// </summary>
        private List<DriveCliqConnector> Get2NdExtensionModuleEndConnectors(
            CableConfigurationOptions selectedConfigurationOption,
            DriveCliqExtensionConnectorType? selected2NdConnectorType,
            DriveCliqConnector? firstExtensionCableMotorEndConnector)
        {
            if (selectedConfigurationOption == CableConfigurationOptions.Direct_Basic
                || selectedConfigurationOption == CableConfigurationOptions.Extension_2Cables)
            {
                // The Bushing check comes first because GetConnectorTypesForExtensionConnector
                // yields nothing for Bushing when there is no constraint. Here the bushing's
                // MotorEndConnector is mated, since the second extension continues from its motor
                // side.
                if (selected2NdConnectorType == DriveCliqExtensionConnectorType.Bushing)
                {
                    var driveCliqConnector = _driveCliqAccessories.FirstOrDefault(x => x.Type == DriveCliqAccessoryType.CabinetBushing)?.MotorEndConnector ?? DriveCliqConnector.None;
                    driveCliqConnector = GetCompatibleConnectorPair(driveCliqConnector);
                    return new List<DriveCliqConnector> { driveCliqConnector };
                }
                else if (selected2NdConnectorType.HasValue)
                {
                    // A supplied firstExtensionCableMotorEndConnector narrows the result to its
                    // single mate. Otherwise both genders of the selected family are returned.
                    return GetConnectorTypesForExtensionConnector(selected2NdConnectorType.Value, firstExtensionCableMotorEndConnector).ToList();
                }
            }
            return new List<DriveCliqConnector>();
        }
    }
}
