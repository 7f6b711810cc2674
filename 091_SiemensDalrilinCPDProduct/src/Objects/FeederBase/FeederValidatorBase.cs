/*
 * Revalidates load feeder groups after a graph change. Candidates come from three sources: groups
 * the graph helper reports as affected, groups whose power supply device was removed, and hybrid
 * feeders whose referenced station device changed. The combined set is deduplicated by Id and each
 * group is passed once to ValidateFeeder. ValidateFeeder does nothing here, so subclasses supply
 * the actual checks. TStandard picks the standard for the helper queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase
{
    public abstract class FeederValidatorBase<TStandard> where TStandard : IStandard, new()
    {
        protected readonly IStatusCalculationService m_StatusCalculationService;
        private readonly ICpdCommonMainCircuitEnvironment m_MainCircuitEnvironment;
        protected readonly IGraphHelper m_GraphHelper;

        protected FeederValidatorBase(IStatusCalculationService statusCalculationService,
            ICpdCommonMainCircuitEnvironment mainCircuitEnvironment,
            IGraphHelper graphHelper)
        {
            m_StatusCalculationService = statusCalculationService;
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_GraphHelper = graphHelper;
        }

        public virtual void OnChange(IGraph graph, GraphChangeSet changes)
        {
            ValidateFeederGroups(changes, graph);
        }

        protected virtual void ValidateFeederGroups(GraphChangeSet changes, IGraph graph)
        {
            var affectedGroups = m_GraphHelper.GetAffectedLoadFeederGroups<TStandard>(changes);
            var loadFeederGroupsWithRemovedPowerSupplyDevice = m_GraphHelper.GetLoadFeedersWithRemovedPowerSupplyInElectricalLoad<TStandard>(changes, graph);

            // DistinctBy keeps the first occurrence, so a group found by several sources is
            // validated only once.
            foreach (var group in affectedGroups.Concat(loadFeederGroupsWithRemovedPowerSupplyDevice)
                         .Concat(GetLoadFeederGroupsWhoseEt200SpStationChanged(changes, graph))
                         .DistinctBy(group => group.Id))
            {
                ValidateFeeder(group, graph);
            }
        }

        /// <summary>
        /// Default is a no-op. Without an override, change notifications collect groups but check
        /// nothing.
        /// </summary>
        protected virtual void ValidateFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph)
        {
        }

        private IEnumerable<IReadOnlyGroup> GetLoadFeederGroupsWhoseEt200SpStationChanged(GraphChangeSet changes,
            IGraph graph)
        {
            // Keeps only changed devices of the station type whose UsedByCpd property is a true
            // string. A HashSet gives fast membership tests for the feeder filter below.
            var changedEt200SpStationIdsUsedByCpd = changes.DeviceChanges
                .Where(
                    c => c.Device.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId &&
                         ((IReadOnlyPropertyContainer)c.Device).GetProperty(Constants.UsedByCpdKey).IsTrueString())
                .Select(c => c.Device.Id)
                .ToHashSet();
            // Only hybrid feeders are considered, matched by the station id stored on the feeder.
            // The query is lazy and runs when ValidateFeederGroups enumerates it.
            return m_MainCircuitEnvironment.GetFeeders(graph)
                .Where(feeder => feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid &&
                                 changedEt200SpStationIdsUsedByCpd.Contains(
                                     feeder.GetProperty(Constants.ET200SPStationIdKey)))
                .Select(f => f.LoadFeederGroup);
        }
    }
}
