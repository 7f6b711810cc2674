/*
 * Migrates a project graph from the 2023_03 layout to 2023_04 in two passes. DoMigration first
 * trims duplicate copies of two fixed article numbers in control unit containers. It then
 * recomputes the sampling times stored as JSON on each control unit's axis and line module
 * connections. Last, it copies an integer stored on each DC link group into the calculation method
 * of that group's first power group entry. DoFinalizeMigration then deletes that integer, so it
 * has to run after DoMigration or the value is gone before it is copied.
 */
using Shared.Common.Infrastructure.PropertyNames.DcLink;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;
using Desktop.DCLink.PlugIn.Types;
using Newtonsoft.Json;
using Shared.CE.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.DCLink.DomainModel;
using System;
using System.Collections.Generic;
using System.Linq;
using ControlUnitDeviceType = Desktop.CE.PlugIn.Types.ControlUnit.ControlUnitDeviceType;
using AxisPropertyContainer = Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects.AxisPropertyContainer;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2023_03_ToVersion2023_04 : IMigrationStep
    {
        public void DoMigration(Cyravex.Plugin.IGraph graph)
        {
            Precondition.IsNotNull(graph);

            ReduceNumberOfDCBAndVIBXLicenses(graph);

            MigrateControlUnitAssignedSamplingTimes(graph);

            UpdateDcLinkPowerCalculationValue(graph);
        }

        public void DoFinalizeMigration(Cyravex.Plugin.IGraph graph)
        {
            CleanUpDcLinkPowerCalculationValue(graph);
        }


        public void ReduceNumberOfDCBAndVIBXLicenses(Cyravex.Plugin.IGraph graph)
        {
            string controlUnitType = ControlUnitDeviceType.SizerDeviceTypeId.ToString();
            // Devices are matched by comparing the type id string, and only devices with at least
            // one container are kept; ToList fixes the set before any article is removed.
            IEnumerable<Cyravex.Plugin.IDevice> affectedDevices = graph
                .GetDevices()
                .Where(device => device
                                .DeviceType
                                .DeviceTypeId
                                .Equals(controlUnitType) &&
                                device.GetContainers().Any())
                .ToList();
            foreach (var device in affectedDevices)
            {
                // Each call leaves one copy of that article number in the first container that
                // holds it.
                ReduceNumberOfArticles(device, "6SL3077-0AA00-0AH0");
                ReduceNumberOfArticles(device, "6SL3077-0AA00-5AH0");
            }
        }

        private void ReduceNumberOfArticles(Cyravex.Plugin.IDevice device, string mlfb)
        {
            // Only the first container holding the article is trimmed; copies in later containers
            // stay as they are.
            Cyravex.Plugin.IArticleContainer? container = device
                .GetContainers()
                .Where(x => x.GetArticles().Select(a => a.Mlfb).Contains(mlfb))
                .FirstOrDefault();
            if (container == null)
                return;
            // items is a deferred query, so each Count and First below re-reads the container's
            // articles and sees the previous removal; e.g. three matches shrink to two, then one,
            // and the loop stops.
            var items = container.GetArticles().Where(x => x.Mlfb.Equals(mlfb));
            while (items.Count() > 1)
            {
                container.Remove(items.First());
            }
        }

        private void MigrateControlUnitAssignedSamplingTimes(Cyravex.Plugin.IGraph graph)
        {
            IEnumerable<Cyravex.Plugin.IDevice> controlUnits = GetControlUnits(graph);
            foreach (var controlUnit in controlUnits)
            {
                // Both wrappers sit on the same control unit, one per connection kind, and each is
                // reused for writing so every updated container goes back through the wrapper it
                // was read from.
                LogicalConnectionWrapper axisConnectionWrapper = new LogicalConnectionWrapper(controlUnit, LogicalConnectionGuids.ControlUnitAxisConnection);
                LogicalConnectionWrapper lmConnectionWrapper = new LogicalConnectionWrapper(controlUnit, LogicalConnectionGuids.ControlUnitLineModuleConnection);
                IEnumerable<AxisPropertyContainer> axisPropertyContainers = GetAxisPropertyContainers(axisConnectionWrapper);
                IEnumerable<LineModulePropertyContainer> lineModulePropertyContainers = GetLineModulePropertyContainers(lmConnectionWrapper);

                foreach (AxisPropertyContainer axisPropertyContainer in axisPropertyContainers)
                {
                    // The sampling time is recomputed from the control method and performance read
                    // from the stored JSON, overwriting the stored value.
                    axisPropertyContainer.SamplingTime = CycleTimeCalculator.CalculateCycleTime(axisPropertyContainer.ControlMethod, axisPropertyContainer.Performance);
                    UpdateAxisPropertyContainer(axisConnectionWrapper, axisPropertyContainer);
                }

                foreach (LineModulePropertyContainer lineModulePropertyContainer in lineModulePropertyContainers)
                {
                    // Every line module gets the fixed value 250, whatever it held before.
                    lineModulePropertyContainer.SamplingTime = 250;
                    UpdateLineModulePropertyContainer(lmConnectionWrapper, lineModulePropertyContainer);
                }
            }
        }

        private IEnumerable<Cyravex.Plugin.IDevice> GetControlUnits(Cyravex.Plugin.IGraph graph)
        {
            // Unlike the license step, this filter compares the device type object itself rather
            // than its id string.
            return graph.GetDevices()
                        .Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance()))
                        .ToArray();
        }

        private IEnumerable<AxisPropertyContainer> GetAxisPropertyContainers(LogicalConnectionWrapper connectionWrapper)
        {
            // Without connections an empty sequence comes back, so the caller's loops do nothing
            // for this control unit.
            if (connectionWrapper.HasConnections())
            {
                return connectionWrapper.ReadFromAllConnections((IEnumerable<Cyravex.Plugin.ILogicalConnection> connections) => connections.Select(lc =>
                {
                    // ItemId is set from the connection's target id so that
                    // UpdateAxisPropertyContainer can find the same connection again when writing
                    // back.
                    AxisPropertyContainer propertyContainer = JsonConvert.DeserializeObject<AxisPropertyContainer>(lc.RestoreString("AxisProperties")!);
                    propertyContainer.ItemId = (string)lc.Target.Id.Clone();
                    return propertyContainer;
                }));
            }
            return Enumerable.Empty<AxisPropertyContainer>();
        }

        private IEnumerable<LineModulePropertyContainer> GetLineModulePropertyContainers(LogicalConnectionWrapper connectionWrapper)
        {
            if (connectionWrapper.HasConnections())
            {
                return connectionWrapper.ReadFromAllConnections((IEnumerable<Cyravex.Plugin.ILogicalConnection> connections) => connections.Select(lc =>
                {
                    LineModulePropertyContainer propertyContainer = JsonConvert.DeserializeObject<LineModulePropertyContainer>(lc.RestoreString("LineModuleProperties")!);
                    propertyContainer.ItemId = (string)lc.Target.Id.Clone();
                    return propertyContainer;
                }));
            }

            return Enumerable.Empty<LineModulePropertyContainer>();
        }

        private void UpdateAxisPropertyContainer(LogicalConnectionWrapper container, AxisPropertyContainer propertyContainer)
        {
            // WriteInto locates the connection by ItemId; the whole container, ItemId included, is
            // serialized back under the key it was read from.
            container.WriteInto(propertyContainer.ItemId, lc =>
            {
                string serializedProperties = JsonConvert.SerializeObject(propertyContainer);
                lc.StoreString("AxisProperties", serializedProperties);
            });
        }

        private void UpdateLineModulePropertyContainer(LogicalConnectionWrapper container, LineModulePropertyContainer propertyContainer)
        {
            // Same write-back as for axes, under the line module key.
            container.WriteInto(propertyContainer.ItemId, lc =>
               {
                   string serializedLmProperties = JsonConvert.SerializeObject(propertyContainer);
                   lc.StoreString("LineModuleProperties", serializedLmProperties);
               });

        }
        /// <summary>
        /// The power calculation variant for smart groups has been replaced by calculation method property for each group.
        /// </summary>
        private void UpdateDcLinkPowerCalculationValue(Cyravex.Plugin.IGraph graph)
        {
            // ToList fixes the set of groups before the loop writes to each of them.
            IReadOnlyList<Cyravex.Plugin.IExtensibleGroup> dCLinkGroups = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToList();

            foreach (Cyravex.Plugin.IExtensibleGroup dcLink in dCLinkGroups)
        {
                PowerGroupInfoStorage? powerInfo = dcLink
            .RestoreListJson<PowerGroupInfoStorage>(DcLinkGraphPropertyNames.DcLinkPowerGroups).FirstOrDefault();

                // Example: a stored 1 with a first power group present sets CalculationMethod to
                // the enum member whose value is 1, and the list is rewritten.
                int? PowerCalculationValue = dcLink.RestoreInt("DCLinkPowerCalculationValue");

                // Groups lacking either a power group entry or the stored integer are left
                // unchanged.
                if (powerInfo is not null && PowerCalculationValue.HasValue)
                {
                    powerInfo.CalculationMethod = (PowerCalculationMethod)PowerCalculationValue;

                    // The list is replaced by one holding only the first entry, so any later
                    // entries are not kept.
                    dcLink.StoreListJson(DcLinkGraphPropertyNames.DcLinkPowerGroups, new List<PowerGroupInfoStorage> { powerInfo });
                }
            }
        }

        /// <summary>
        /// Remove redundent properies from the DC Link.
        /// </summary>
        private void CleanUpDcLinkPowerCalculationValue(Cyravex.Plugin.IGraph graph)
        {
            IReadOnlyList<Cyravex.Plugin.IExtensibleGroup> dCLinkGroups = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToList();

            foreach (Cyravex.Plugin.IExtensibleGroup dcLink in dCLinkGroups)
            {
                // Deletes the integer after DoMigration has copied it; DeleteInt is called for
                // every DC link group, whether or not it holds the value.
                dcLink.DeleteInt("DCLinkPowerCalculationValue");
            }
        }
    }
}
