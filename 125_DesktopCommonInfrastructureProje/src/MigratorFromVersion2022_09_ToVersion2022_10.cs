/*
 * Upgrades a project graph in place by one format step. Control units get a fixed type and id,
 * each DC link gets a converter voltage and braking module types, rotary motors lose a filter, and
 * 24 V supply connections move from a device to its ALM container. Terminal adapters whose supply
 * id names no device are dropped. The steps run in a fixed sequence over the same graph. The
 * cleanup leaves only adapters whose supply id resolves to a device or is empty, which the
 * following 2022_10 to 2022_11 step turns into logical connections.
 */
using Shared.Common.DomainModel.Commons.GuardClauses;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn;
using Shared.Motor.DomainModel.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Axis.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2022_09_ToVersion2022_10 : IMigrationStep
    {
        /// <summary>
        /// Property key on a terminal adapter container that holds the id of its 24 V power supply
        /// device.
        /// </summary>
        private const string PowerSupply24VId = "PowerSupply24VId";
        /// <summary>
        /// Property key for the consumer groups stored on a 24 V supply connection; it is copied
        /// from the old connection to its replacement.
        /// </summary>
        private const string ConsumerGroups = "ConsumerGroups";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            MigrateControlUnitType(graph);
            // Voltage and braking module type are both set for each DC link in one pass over a
            // snapshot of the groups.
            foreach (var dcLink in graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToArray())
            {
                UpdateDcLinkVoltage(graph, dcLink);
                UpdateBrakingModuleType(dcLink);
            }

            MigrateMotorFilters(graph);
            MigratePowerSupply24VAimConnections(graph);
            MigratePowerSupplyTerminalAdapters(graph);
        }

        /// <summary>
        /// Removes terminal adapters whose stored 24 V supply id names no device in the graph;
        /// adapters with a missing or empty id are filtered out beforehand and therefore kept.
        /// </summary>
        private static void MigratePowerSupplyTerminalAdapters(IGraph graph)
        {
            var dclinks = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance());

            foreach (var dcLink in dclinks.ToArray())
            {
                var terminalAdapters = dcLink.GetContainers().Where(x => x.ContainerType == "TerminalAdapter")
                                             .Where(x => !string.IsNullOrEmpty(x.RestoreString(PowerSupply24VId)));
                foreach (var container in terminalAdapters)
                {
                    var deviceId = container.RestoreString(PowerSupply24VId);
                    if (graph.GetDevice(deviceId) == null)
                    {
                        dcLink.Remove(container);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the number-of-poles filter from every rotary motor device.
        /// </summary>
        private void MigrateMotorFilters(IGraph graph)
        {
            var rotaryMotors = graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
            foreach (var rotarymotor in rotaryMotors)
            {
                FilterSerializationHelper.DeleteFilter(rotarymotor, "ID_NumberOfPoles");
            }
        }

        /// <summary>
        /// Every control unit gets type CU3x0 and id 1, whatever it held before.
        /// </summary>
        private void MigrateControlUnitType(IGraph graph)
        {
            var controlUnits = GetControlUnits(graph);
            foreach (var controlUnit in controlUnits)
            {
                controlUnit.StoreEnum("ControlUnitType", ControlUnitType.CU3x0);
                controlUnit.StoreInt("ControlUnitId", 1);
            }
        }

        private IEnumerable<IDevice> GetControlUnits(IGraph graph)
        {
            return graph.GetDevices().Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance()));
        }

        /// <summary>
        /// Derives the DC link voltage from the axis connected to it. If that axis has a supply
        /// voltage and uses a Smart line module, or an Active one in Smart regulation mode, the DC
        /// link stores supply voltage times 1.35; for example, 400 V gives 540 V. With no
        /// connection or no voltage value nothing is stored.
        /// </summary>
        private void UpdateDcLinkVoltage(IGraph graph, IExtensibleGroup dcLink)
        {
            var wrapper = new LogicalConnectionWrapper(dcLink,
                LogicalConnectionGuids.DcLinkAxisConnection);
            var connections = wrapper.GetConnections();
            if (!connections.Any()) return;

            // Only the first connection's target is used, and its id is looked up as an extensible
            // group, the axis.
            var axisId = connections.First().Target.Id;
            var axis = graph.GetExtensibleGroup(axisId);

            var almVoltageValue = axis.RestoreNumericInputValue(
                "PermanentlyDivergentSupplyVoltage",
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage, 10, 900);

            if (!almVoltageValue.DomainValue.HasValue) return;

            var lineModule = axis.RestoreEnum<LineModule>("PortfolioLineModule");
            var regulationMode = axis.RestoreEnum<AlmRegulationMode>("AlmRegulationMode");
            if (lineModule == LineModule.Smart || (lineModule == LineModule.Active && regulationMode.Value == AlmRegulationMode.Smart))
            {
                const double voltageFactor = 1.35;
                dcLink.StoreDouble("DCLinkVoltageFromConverter",
                    almVoltageValue.DomainValue.Value.Value * voltageFactor);
            }
        }

        /// <summary>
        /// Sets BrakingModuleType on each braking module container from its stored article id via a
        /// fixed table; an id not in the table makes the indexer throw KeyNotFoundException, which
        /// ends the migration.
        /// </summary>
        private void UpdateBrakingModuleType(IExtensibleGroup dcLink)
        {
            foreach (var container in dcLink.GetContainers().Where(x => x.ContainerType == "BrakingModule"))
            {
                var articleToBrakingModuleType = new Dictionary<string, TypeOfConstruction>
                {
                    {
                        "6SE70316EB872DA1", TypeOfConstruction.Masterdrives
                    },
                    {
                        "6SE70327EB872DA1", TypeOfConstruction.Masterdrives
                    },
                    {
                        "6SL31001AE310AB1", TypeOfConstruction.Chassis
                    },
                    {
                        "6SL34001AE310AA1", TypeOfConstruction.Booksize
                    }
                };

                var articleId = container.RestoreString("BrakingModuleId");
                container.StoreEnum("BrakingModuleType", articleToBrakingModuleType[articleId]);
            }
        }

        /// <summary>
        /// Re-targets each active-interface-module connection of a 24 V supply from the target
        /// device to that device's container marked as ALM endpoint, keeping the connection type
        /// and its consumer groups. Targets not found in the graph or lacking an ALM container are
        /// left unchanged.
        /// </summary>
        private void MigratePowerSupply24VAimConnections(IGraph graph)
        {
            var powerSuppliesAit = graph.GetDevices().Where(d => d.DeviceType.Equals(PowerSupply24VDeviceType.GetInstance()));
            foreach (var powerSupply24V in powerSuppliesAit)
            {
                var connections = powerSupply24V.GetLogicalConnections().Where(lc => lc.ConnectionTypeId.Equals(LogicalConnectionGuids.PowerSupply24VActiveInterfaceModule));
                foreach (var connection in connections)
                {
                    var device = graph.GetDevice(connection.Target.Id);
                    if (device != null)
                    {
                        var converter = device.GetContainers().FirstOrDefault(x => x.GetProperty("EndpointDevice") == EndpointDevice.ALM.ToString());
                        if (converter != null)
                        {
                            // Consumer groups must be read before Disconnect because they live on
                            // the old connection and are written onto the new one.
                            var consumerGroups = (connection as IReadOnlyPropertyContainer).GetProperty(ConsumerGroups);
                            connection.Disconnect();
                            powerSupply24V
                                .LogicalConnectTo(converter, LogicalConnectionGuids.PowerSupply24VActiveInterfaceModule, ConnectionType.User)
                                .StoreString(ConsumerGroups, consumerGroups);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No finalization work is needed for this step.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
        }
    }
}
