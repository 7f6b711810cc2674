/*
 * Upgrades a project graph from the 2020_12 to the 2021_02 layout in two phases. DoMigration
 * renames a feed-drive parameter and adds a MassOfCarriage entry to both the parameter JSON and
 * the unit JSON. It also fills in a DC link type and logical group on DC link networks that have
 * both extensible groups and devices attached. It then turns each DC link device into an
 * extensible group whose container takes over the device's network connection, and drops
 * placeholder manufacturer names from articles. The old DC link devices stay in the graph until
 * DoFinalizeMigration removes them.
 */
using Siemens.Sizer.Significance;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.Infrastructure.MechanicalSystems.Constants;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Base.GuidPool;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2020_12_ToVersion2021_02 : IMigrationStep
    {
        /// <summary>
        /// Container type name passed to CreateContainer for the container that each migrated DC
        /// link group gets and that then joins the DC link network.
        /// </summary>
        public const string ContainerType_DcLink = "DCLink";

        public void DoMigration(IGraph graph)
        {
            // Only devices of the mechanical data type are touched here; UpdateMechanicalSystem
            // narrows this further to feed drives.
            foreach (var mechDataDevice in graph.GetDevices())
            {
                if (mechDataDevice.DeviceType.Equals(MechanicalDataDeviceType.GetInstance()))
                {
                    UpdateMechanicalSystem(mechDataDevice);
                }
            }

            // Deferred query, evaluated in the loop below before MigrateDcLinksDeviceToGroup
            // disconnects the DC link devices, so networks still count their devices at that
            // point. A network qualifies only with at least one extensible group and one device
            // connected.
            var linkedAxisNetworks = graph.GetNetworks().Where(x => x.Type is DCLinkNetworkType)
                                          .Where(x=> x.GetConnectedExtensibleGroups().Any() && x.GetConnectedDevices().Any());

            foreach (var network in linkedAxisNetworks)
            {
                StoreDcLinkTypeAndLogicalGroupIfContainsAssignedAxes(network);
            }

            // Creates the replacement groups now; the devices they replace are removed only in
            // DoFinalizeMigration.
            MigrateDcLinksDeviceToGroup(graph);

            MigrateArticles(graph);
        }

        private void UpdateMechanicalSystem(IDevice device)
        {
            // A null name means no stored definition; any name other than FeedDrive is left as it
            // is.
            var mechSysDefinitionName = device.RestoreString("MechSysDefinitionName");
            if (mechSysDefinitionName == null)
            {
                // The mechanical system has not been parameterized, so there is no need to adapt parameters.
                return;
            }
            if (mechSysDefinitionName.Equals("FeedDrive"))
            {
                UpdateFeedDriveMechanicalSystem(device);
            }
        }

        /// <summary>
        /// Works only if both JSON properties are present and deserialize to non-null objects;
        /// otherwise it returns before writing anything, leaving the device unchanged. The
        /// parameter list is edited in place, while the unit map is rebuilt into a new dictionary
        /// because its keys change.
        /// </summary>
        private void UpdateFeedDriveMechanicalSystem(IDevice device)
        {
            var existingParameterValueSerialization = device.RestoreString("MechParameterValues");
            if (existingParameterValueSerialization == null)
            {
                // The device is missing the JSON of the project parameter values, so something is wrong here.
                return;
            }
            var existingParameterValues = JsonConvert.DeserializeObject<List<ProjectParameterValue>>(existingParameterValueSerialization);                        
            if (existingParameterValues == null)
            {
                return;
            }

            var existingUnitsIdSerialization = device.RestoreString("MechUnitValues");
            if (existingUnitsIdSerialization == null)
            {
                return;
            }
            var existingUnitsIds = JsonConvert.DeserializeObject<Dictionary<string, UnitId>>(existingUnitsIdSerialization);
            if(existingUnitsIds == null)
            {
                return;
            }

            // Parameter name has been changed
            foreach (var parameterValue in existingParameterValues)
            {
                parameterValue.Name = MigrateFeedDriveParameterName(parameterValue.Name);
            }

            // New parameter has been added
            if (existingParameterValues.FirstOrDefault(a => a.Name == "MassOfCarriage") == null)
            {
                var massOfCarriageParameter = ParameterDefinitionConstants.MassOfCarriage;
                var massOfCarriageParameterValue = new ProjectParameterValue()
                {
                    Name = massOfCarriageParameter.Name,
                    SigDigit = massOfCarriageParameter.SignificantDigits,
                    Value = 0
                };
                existingParameterValues.Add(massOfCarriageParameterValue);
            }

            // Parameter name has been changed in the unit definition too
            var newUnitsIds = new Dictionary<string, UnitId>();
            foreach (var unitId in existingUnitsIds)
            {
                newUnitsIds.Add(MigrateFeedDriveParameterName(unitId.Key), unitId.Value);
            }
            // Pairs the parameter added above with a unit, the definition's default, unless a unit
            // for it is already present.
            if (!newUnitsIds.ContainsKey("MassOfCarriage"))
            {
                newUnitsIds.Add("MassOfCarriage", ParameterDefinitionConstants.MassOfCarriage.DefaultUnitId);
            }

            // Units are written before parameters; both overwrite the JSON read at the start.
            var unitJson = JsonConvert.SerializeObject(newUnitsIds);
            if(unitJson != null)
            {
                device.SetProperty("MechUnitValues", unitJson);
            }

            var parameterJson = JsonConvert.SerializeObject(existingParameterValues);
            if(parameterJson != null)
            {
                device.SetProperty("MechParameterValues", parameterJson);
            }
        }

        /// <summary>
        /// Replaces the substring wherever it occurs, so a name containing
        /// RatioOfInternalMassContributing gets RatioOfBeltMassContributing in its place and names
        /// without it come back unchanged.
        /// </summary>
        private string MigrateFeedDriveParameterName(string previousName)
        {
            return previousName.Replace("RatioOfInternalMassContributing", "RatioOfBeltMassContributing");
        }

        /// <summary>
        /// Second phase, run after DoMigration: deletes the DC link devices whose data and network
        /// connection were moved to groups.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
            RemoveOldDcLinkDevices(graph);
        }

        private void MigrateArticles(IGraph graph)
        {
            foreach (var article in graph.GetArticles())
            {
                var manufacturerName = article.GetProperty("ManufacturerName");
                // Only this exact placeholder value is removed; any other manufacturer name stays.
                if (manufacturerName == "MANUFACTURERNAME_UNKNOWN")
                {
                    article.RemoveProperty("ManufacturerName");
                }
            }
        }

        /// <summary>
        /// The type and the logical group are stored independently, and each step keeps a value
        /// that is already present.
        /// </summary>
        private void StoreDcLinkTypeAndLogicalGroupIfContainsAssignedAxes(INetwork dcLinkNetworkWithConnectedAxes)
        {
            StoreDcLinkTypeIfNecessary(dcLinkNetworkWithConnectedAxes);
            StoreDcLinkLogicalGroupIfNecessary(dcLinkNetworkWithConnectedAxes);
        }

        private void StoreDcLinkLogicalGroupIfNecessary(INetwork dcLinkNetworkWithConnectedAxes)
        {
            var dcLinkLogicalGroup = dcLinkNetworkWithConnectedAxes.RestoreInt("DCLinkLogicalGroup");
            if (dcLinkLogicalGroup.HasValue)
            {
                return; // DC link logical group has already been stored.
            }

            // Guards against an empty group list even though the caller's filter already requires
            // one.
            var axisConnectedToDcLink = dcLinkNetworkWithConnectedAxes.GetConnectedExtensibleGroups().FirstOrDefault();
            if (axisConnectedToDcLink == null)
            {
                return;
            }

            // When no compatible group can be derived, the network is left without one.
            var suitableDcLinkLogicalGroup = GetDcLinkLogicalGroupCompatibleWithDcLinkSupplySystem(dcLinkNetworkWithConnectedAxes);

            if (suitableDcLinkLogicalGroup.HasValue)
            {
                dcLinkNetworkWithConnectedAxes.StoreInt("DCLinkLogicalGroup",
                    suitableDcLinkLogicalGroup.Value);
            }
        }

        /// <summary>
        /// Maps the stored line voltage and supply system to a logical group number. It returns
        /// null when no supply system is stored or the system is not in the suitable set, 1 for 200
        /// to 240 V, 2 for 380 to 480 V, and null otherwise. For example, 400 V gives 2 and 230 V
        /// gives 1, while 300 V, or a missing voltage read as 0, gives null.
        /// </summary>
        private int? GetDcLinkLogicalGroupCompatibleWithDcLinkSupplySystem(INetwork dcLinkNetworkWithConnectedAxes)
        {
            var setLineVoltageOfDcLink = dcLinkNetworkWithConnectedAxes.RestoreDouble("DCLinkLineVoltage") ?? 0;
            var setSupplySystemOfDcLink = dcLinkNetworkWithConnectedAxes.RestoreEnum<StandardSupplySystem>("DCLinkSupplySystem");

            if (setSupplySystemOfDcLink == null)
            {
                return null;
            }
            
            var isS120SupplySystem = GetSuitableStandardSupplySystemsForS210().Contains(setSupplySystemOfDcLink.Value);
            if (isS120SupplySystem == false)
            {
                return null;
            }

            var is380to480VoltDcLinkVoltage = setLineVoltageOfDcLink.IsGreaterOrEqual(380) && setLineVoltageOfDcLink.IsLowerOrEqual(480);

            // The two bands don't overlap, so checking the lower one first doesn't change the
            // result.
            if (setLineVoltageOfDcLink.IsGreaterOrEqual(200) && setLineVoltageOfDcLink.IsLowerOrEqual(240))
            {
                return 1;
            }

            if (is380to480VoltDcLinkVoltage)
            {
                return 2;
            }

            return null;
        }

        private void StoreDcLinkTypeIfNecessary(INetwork dcLinkNetworkWithConnectedAxes)
        {
            // A missing type defaults to MultiAxis; a stored type is kept.
            var dcLinkType = dcLinkNetworkWithConnectedAxes.RestoreEnum<AxisDriveType>(
                "DCLinkType");
            if (dcLinkType == null)
            {
                dcLinkNetworkWithConnectedAxes.StoreEnum<AxisDriveType>("DCLinkType",
                    AxisDriveType.MultiAxis);
            }
        }

        private IEnumerable<StandardSupplySystem> GetSuitableStandardSupplySystemsForS210()
        {
            return StandardSupplySystemExtensions.GetSuitableStandardSupplySystemsForS210();
        }

        private IEnumerable<IDevice> GetDcLinks(IGraph graph)
        {
            // Matches the device type id string against the DC link type guid; used both to
            // migrate and, later, to remove the same devices.
            return graph.GetDevices().Where(d => d.DeviceType.DeviceTypeId.Equals(Guids4Plugin.DCLinkDeviceTypeId.ToString()));
        }

        private void MigrateDcLinksDeviceToGroup(IGraph graph)
        {
            // ToList takes a snapshot so the loop isn't enumerating the graph's devices while it
            // adds groups and rewires networks.
            foreach (var dcLink in GetDcLinks(graph).ToList())
            {
                MigrateDcLinkDeviceToExtensibleGroup(dcLink);
            }
        }

        private void RemoveOldDcLinkDevices(IGraph graph)
        {
            // ToArray collects the devices before Remove changes the graph.
            graph.Remove(GetDcLinks(graph).ToArray());
        }

        /// <summary>
        /// Creates a DC link group in the device's own parent group under the device's name, and
        /// copies the five saved DC link properties that are present onto the group. It then moves
        /// the device's DC link network connection to the group's container.
        /// </summary>
        private void MigrateDcLinkDeviceToExtensibleGroup(IDevice device)
        {
            var dcLinkGroup = device.GetGroup().CreateGroup(device.GetName(), DcLinkGroupType.GetInstance());
            var dcLinkContainer = dcLinkGroup.CreateContainer(ContainerType_DcLink);

            var dcLinkPowerCalculationValueSavedState = device.RestoreInt("DCLinkPowerCalculationValue");
            var dcLinkPowerAxisSelectionSavedState = device.RestoreList<string>("DCLinkPowerAxisSelection");
            var dcLinkArrangementMaxWidthSavedState = device.RestoreDouble("DCLinkArrangementMaxWidth");
            var dcLinkArrangementMaxHeightSavedState = device.RestoreDouble("DCLinkArrangementMaxHeight");
            var dcLinkArrangementMaxDepthSavedState = device.RestoreDouble("DCLinkArrangementMaxDepth");

            // Each property is copied only if stored, so absent values stay absent on the group
            // instead of being written as defaults.
            if (dcLinkPowerCalculationValueSavedState.HasValue)
            {
                dcLinkGroup.StoreInt("DCLinkPowerCalculationValue", dcLinkPowerCalculationValueSavedState.Value);
            }

            if (dcLinkPowerAxisSelectionSavedState != null)
            {
                dcLinkGroup.StoreList("DCLinkPowerAxisSelection", dcLinkPowerAxisSelectionSavedState);
            }

            if (dcLinkArrangementMaxWidthSavedState.HasValue)
            {
                dcLinkGroup.StoreDouble("DCLinkArrangementMaxWidth", dcLinkArrangementMaxWidthSavedState.Value);
            }

            if (dcLinkArrangementMaxHeightSavedState.HasValue)
            {
                dcLinkGroup.StoreDouble("DCLinkArrangementMaxHeight", dcLinkArrangementMaxHeightSavedState.Value);
            }

            if (dcLinkArrangementMaxDepthSavedState.HasValue)
            {
                dcLinkGroup.StoreDouble("DCLinkArrangementMaxDepth", dcLinkArrangementMaxDepthSavedState.Value);
            }

            // Only the first connected DC link network is moved; without one, the group and
            // container are created but left unconnected.
            var dcLinkNework = device.GetConnectedNetworks(false).FirstOrDefault(n => n.Type is DCLinkNetworkType);
            dcLinkNework?.Connect(dcLinkContainer, ConnectionType.Composite);
            dcLinkNework?.Disconnect(device);
        }
    }
}
