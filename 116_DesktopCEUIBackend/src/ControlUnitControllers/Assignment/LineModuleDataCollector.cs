/*
 * Builds one LineModuleAssignmentInfo for each line module on the DC links returned by
 * GetRelevantDcLinks, where each link carries a flag saying whether it is in this unit's scope.
 * Collect materializes that list, then for each link fetches its info and line module infos once
 * and yields one result per module. Each result combines the module's owning unit, taken from its
 * ControlUnitId, with grouping from DataCollectorBase. It also adds a performance text id that
 * LineModulePerformanceProvider derives from type, construction and frame size. Results are lazy,
 * so lookups run only as the caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainModel.Performances;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.Assignment
{
    /// <summary>
    /// Collects assignment data for line modules within CU scope and line modules that are assigned to this CU but out of CU scope.
    /// </summary>
    internal sealed partial class LineModuleDataCollector : DataCollectorBase
    {
        private readonly IDCLinkForCuDataFactory _dcLinkDataFactory;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        /// <summary>
        /// Created by the constructor, not injected, and reused for every module.
        /// </summary>
        private readonly LineModulePerformanceProvider _lmPerformanceProvider;

        public LineModuleDataCollector(
            IReadOnlyProject project,
            IDCLinkForCuDataFactory dcLinkDataFactory,
            ILineModuleDataFactory lineModuleDataFactory,
            IReadonlyControlUnitAdapter controlUnit
        )
            : base(project, controlUnit)
        {
            _dcLinkDataFactory = dcLinkDataFactory;
            _lineModuleDataFactory = lineModuleDataFactory;
            _lmPerformanceProvider = new();
        }

        /// <summary>
        /// The DC link info is fetched once per link and shared by all of its line modules; every
        /// module inherits its link's scope flag.
        /// </summary>
        public IEnumerable<LineModuleAssignmentInfo> Collect()
        {
            var relevantDcLinks = GetRelevantDcLinks().ToArray();
            foreach ((var dcLink, var isInScope) in relevantDcLinks)
            {
                var dcLinkInfo = _dcLinkDataFactory.GetDCLinkInfoForCU(dcLink.Id);
                var lineModuleInfos = _dcLinkDataFactory.GetLineModuleInfoForCU(dcLink.Id, _lineModuleDataFactory);
                foreach (var lineModuleInfo in lineModuleInfos)
                {
                    yield return CreateAssignmentInfo(lineModuleInfo, dcLinkInfo, isInScope);
                }
            }
        }

        /// <summary>
        /// As with axes, reassignability compares the owning unit's parent with this unit's
        /// ParentId. A module without an owner counts as reassignable only when that ParentId is
        /// null too.
        /// </summary>
        private LineModuleAssignmentInfo CreateAssignmentInfo(LineModuleInfoForCU lineModule, DCLinkInfoForCu dcLink, bool isInScope)
        {
            var assignedCu = _project.ControlElectronics.GetControlUnit(lineModule.ControlUnitId);

            // The available performance depends only on type, construction and frame size, and is
            // mapped to a UI text id for display.
            var pv = _lmPerformanceProvider.GetAvailable(lineModule.Type, lineModule.TypeOfConstruction, lineModule.FrameSize);
            return new LineModuleAssignmentInfo
            {
                AssignedItemId = lineModule.Id,
                AssignedItemName = lineModule.Name,
                GroupingInfo = GetGroupingInfo(dcLink, assignedCu),
                IsAssignedToAnotherCu = IsAssignedToAnotherControlUnit(assignedCu),
                ParentControlUnit = assignedCu?.Id,
                IsReassignable = assignedCu?.ParentId == _controlUnit.ParentId,
                Type = lineModule.Type,
                IsDriveCliqCompatible = lineModule.IsDriveCliqCompatible,
                PerformanceTextID = PerformanceMapper.GetUITextId(pv),
                TypeOfConstruction = lineModule.TypeOfConstruction,
                IsOutOfControlUnitScope = isInScope is false,
                IsSeparatedCombi = IsSeparatedCombi(lineModule, assignedCu),
                NumberOfParallel = lineModule.NumberOfParallelConnections,
                OrderNumber = lineModule.OrderNumber
            };
        }

        /// <summary>
        /// Unlike axes there is no no-DC-link fallback, since every module here was reached through
        /// a DC link.
        /// </summary>
        private GroupingInfo GetGroupingInfo(DCLinkInfoForCu dcLink, IReadonlyControlUnitAdapter assignedCu)
        {
            if (IsAssignedToAnotherControlUnit(assignedCu))
            {
                return CreateControlUnitGroupingInfo(assignedCu);
            }

            return CreateDcLinkGroupingInfo(dcLink);
        }

        /// <summary>
        /// Matches the module's own id against the separated combi ids, which the axis collector
        /// checks through each axis's assigned line module id. A null owner or missing result gives
        /// false.
        /// </summary>
        private static bool IsSeparatedCombi(LineModuleInfoForCU lineModule, IReadonlyControlUnitAdapter assignedCu)
        {
            var separatedCombies = assignedCu?.CrossControlUnitValidator.GetResult()?.Values.SeparatedCombiIds;
            if (separatedCombies is null)
            {
                return false;
            }

            return separatedCombies.Contains(lineModule.Id);
        }
    }
}
