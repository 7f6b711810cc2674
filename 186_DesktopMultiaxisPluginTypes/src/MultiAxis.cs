/*
 * Exposes one multi-axis group from the project graph, with queries over its children and commands
 * that change it. The queries (name, id and the DC link, axis, control electronics and 24 V supply
 * ids) read the wrapped group directly. Each change runs in SizerCommand.CreateAndExecute, whose
 * lambda gets an IGraph, gets writers or groups from it, calls the structure manipulator and in
 * most cases then dispatches graph-change notifications. The create methods copy the new id out of
 * the lambda into a local and return it. AddAxes and the parameterless CreateNewAxis share
 * GetOrCreateDefaultDcLink, which creates a DC link when the group has none.
 */
using Desktop.Axis.PlugIn.Interfaces;
using Desktop.Multiaxis.Adapter.Interfaces;
using Desktop.Project.PlugIn.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Plugin;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Multiaxis.Plugin.Types
{
    public sealed class MultiAxis : IMultiAxis
    {
        /// <summary>
        /// Read-only view used by every query; the commands write through
        /// graph.GetWriter(_multiAxisGroup) instead of this instance.
        /// </summary>
        private readonly IReadOnlyExtensibleGroup _multiAxisGroup;
        private readonly IPersistentStorage _storage;
        private readonly IMultiAxisStructureManipulator _multiAxisStructureManipulator;
        private readonly IPortfolioManipulator _portfolioManipulator;
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;

        public MultiAxis(
            IReadOnlyExtensibleGroup multiAxisGroup,
            IPersistentStorage storage,
            IMultiAxisStructureManipulator multiAxisStructureManipulator,
            IPortfolioManipulator portfolioManipulator,
            IGraphChangeDispatcher graphChangeDispatcher)
        {
            // Only the group is checked for null; the other dependencies are stored as passed.
            ArgumentNullException.ThrowIfNull(multiAxisGroup);
            _multiAxisGroup = multiAxisGroup;
            _storage = storage;
            _multiAxisStructureManipulator = multiAxisStructureManipulator;
            _portfolioManipulator = portfolioManipulator;
            _graphChangeDispatcher = graphChangeDispatcher;
        }

        public string Name => _multiAxisGroup.GetName();

        public string Id => _multiAxisGroup.Id;

        public void ChangeName(string name)
        {
            // Returns early when the new name equals the current one by ordinal string equality,
            // so no command runs.
            if (name == Name) return;

            SizerCommand.CreateAndExecute("Sizer_ID_Command_ChangeMultiAxisName", (IGraph graph) =>
            {
                // The name is stored under the key "Name", produced by nameof on the interface
                // property.
                graph.GetWriter(_multiAxisGroup).StoreString(nameof(IMultiAxis.Name), name);
            });
        }

        public MultiAxisGroupKind GetGroupKind()
        {
            // A group with no stored MultiAxisGroupKind throws InvalidOperationException instead
            // of returning a default.
            return _multiAxisGroup.RestoreEnum<MultiAxisGroupKind>(nameof(MultiAxisGroupKind))
                ?? throw new InvalidOperationException("Property not found");
        }

        public void AddCuaAxis(string axisId)
        {
            // Portfolio modification times are updated before the command and outside it, for the
            // single axis id, with an empty string as the third argument.
            _portfolioManipulator.UpdatePortfolioLastModifiedTimes(_storage, new[] { axisId }, string.Empty);
            SizerCommand.CreateAndExecute("Sizer_ID_MultiAxisPopup_AddCua", (IGraph graph) =>
            {
                // The axis goes straight into the multi-axis group, not into a DC link as in
                // AddAxes.
                _multiAxisStructureManipulator.AddAxesToMultiAxisGroup(graph, _multiAxisGroup, new[] { axisId });
                _graphChangeDispatcher.Dispatch(new AxesMovedUnderMultiAxis(graph, new[] { axisId }));
            });
        }

        public void AddAxes(IReadOnlyList<AxisTransformResult> axisTransformResults)
        {
            SizerCommand.CreateAndExecute("Sizer_ID_MultiAxisPopup_ConvertIntoMulti", (IGraph graph) =>
            {
                // For example, results with AxisId "a" and "b" give ["a", "b"]; this one array
                // feeds the structure change and both notifications that list axes.
                var axisIds = axisTransformResults.Select(x => x.AxisId).ToArray();
                // Ensures a DC link exists; on a group with none, one is created inside this same
                // command.
                var dcLink = GetOrCreateDefaultDcLink(graph);
                _multiAxisStructureManipulator.AddAxesToDcLink(graph, dcLink, axisIds);
                // Notifications go out in this order: the transform, then the DC link change
                // listing the added axes, then the move under the multi-axis.
                _graphChangeDispatcher.Dispatch(new AxisTransformChange(graph, axisTransformResults));

                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, dcLink.Id)
                {
                    AddedAxes = axisIds
                });
                _graphChangeDispatcher.Dispatch(new AxesMovedUnderMultiAxis(graph, axisIds));
            });
        }

        public void TransformToSingleAxes(IReadOnlyList<AxisTransformResult> axisTransformResults)
        {
            SizerCommand.CreateAndExecute("Sizer_ID_Command_MultiToSingle", (IGraph graph) =>
            {
                var multiAxisGroup = graph.GetWriter(_multiAxisGroup);
                var axisIds = axisTransformResults.Select(x => x.AxisId).ToArray();

                // Only gantry and main/sub axes get a DC link removal notice; other axes are
                // removed without one.
                foreach (var axis in axisIds.Select(graph.GetExtensibleGroup)
                    .Where(x => x.IsGantryAxis() || x.IsMainSubAxis()))
                {
                    // The DC link is taken as the grandparent (the axis sits in a gantry or
                    // main/sub group, which sits in the DC link, as GetAxisIds also reads it); if
                    // either parent is missing the id is empty.
                    var dcLinkId = axis
                        .GetParent()?.GetParent()?.Id ?? string.Empty;

                    _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, dcLinkId)
                    {
                        RemovedAxes = new[] { axis.Id }
                    });
                }
                // Removal comes after the loop so that each axis's parent chain is still in place
                // when it is read.
                _multiAxisStructureManipulator.RemoveAxesFromMultiAxis(graph, multiAxisGroup, axisIds);
                _graphChangeDispatcher.Dispatch(new AxisTransformChange(graph, axisTransformResults));
            });
        }

        public string CreateNewAxis()
        {
            // Stays empty and is returned as is if the command never runs its lambda.
            var result = string.Empty;
            SizerCommand.CreateAndExecute("ID_CreateAxis", (IGraph graph) =>
            {
                var dcLink = GetOrCreateDefaultDcLink(graph);
                var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                result = _multiAxisStructureManipulator.CreateNewAxisInDcLink(graph, dcLink, versionInfo);
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, dcLink.Id)
                {
                    AddedAxes = new[] { result }
                });
            });
            return result;
        }

        public string CreateNewAxis(string dcLinkId)
        {
            var result = string.Empty;
            SizerCommand.CreateAndExecute("ID_CreateAxis", (IGraph graph) =>
            {
                // Unlike the parameterless overload, this does not create a DC link; the id must
                // already name one in the graph.
                var dcLink = graph.GetExtensibleGroup(dcLinkId);
                var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                result = _multiAxisStructureManipulator.CreateNewAxisInDcLink(graph, dcLink, versionInfo);
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, dcLinkId)
                {
                    AddedAxes = new[] { result }
                });
            });
            return result;
        }

        public string CreateNewDcLink()
        {
            var result = string.Empty;
            SizerCommand.CreateAndExecute("ID_CreateDCLink", (IGraph graph) =>
            {
                var multiAxisGroup = graph.GetWriter(_multiAxisGroup);
                var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                // No notification is dispatched here, unlike the axis-creating methods.
                result = _multiAxisStructureManipulator.CreateNewDcLinkInMultiGroup(multiAxisGroup, versionInfo);
            });
            return result;
        }

        public string CreateNewControlElectronics()
        {
            var result = string.Empty;
            SizerCommand.CreateAndExecute("ID_CreateControlElectronics", (IGraph graph) =>
            {
                var multiAxisGroup = graph.GetWriter(_multiAxisGroup);
                var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                result = _multiAxisStructureManipulator.CreateNewControlElectronicsInMultiGroup(graph, multiAxisGroup, versionInfo);
            });
            return result;
        }

        public IReadOnlyList<string> GetDcLinkIds()
        {
            // Only direct children of the group are checked, in the order GetGroups returns them.
            return _multiAxisGroup.GetGroups()
                .Where(g => g.IsDcLink())
                .Select(dcLink => dcLink.Id)
                .ToArray();
        }

        public IReadOnlyList<string> GetAxisIds()
        {
            // A deferred query that is enumerated again by each of the three queries below.
            var allDcLinkGroups = _multiAxisGroup.GetGroups()
                .Where(g => g.IsDcLink())
                .SelectMany(dcLink => dcLink.GetGroups());

            // Single axes are direct children of a DC link; gantry and main/sub axes sit one level
            // deeper, inside gantry or main/sub groups.
            var singleAxes = allDcLinkGroups
                .Where(g => g.IsAxis())
                .Select(axis => axis.Id);

            var gantryAxis = allDcLinkGroups
                .Where(g => g.IsGantryGroup())
                .SelectMany(g => g.GetGroups())
                .Where(axis => axis.IsGantryAxis())
                .Select(axis => axis.Id);

            var mainSubAxis = allDcLinkGroups
                .Where(g => g.IsMainSubGroup())
                .SelectMany(g => g.GetGroups())
                .Where(axis => axis.IsMainSubAxis())
                .Select(axis => axis.Id);

            var listOfAxesIds = new List<string>();
            // Union drops duplicate ids and keeps the order single, gantry, then main/sub; for
            // example single ["a"], gantry ["g1", "g2"] and main/sub [] give ["a", "g1", "g2"].
            listOfAxesIds.AddRange(singleAxes.Union(gantryAxis).Union(mainSubAxis));

            return listOfAxesIds.ToList();
        }

        /// <summary>
        /// Returns the first DC link in GetGroups order, or null when the group has none.
        /// </summary>
        public string? GetDefaultDcLinkId() =>
            _multiAxisGroup.GetGroups()
            .FirstOrDefault(g => g.IsDcLink())
            ?.Id;

        private IExtensibleGroup GetOrCreateDefaultDcLink(IGraph graph)
        {
            // The lookup reads the read-only group; only when it finds nothing is a DC link
            // created, through a writer.
            string? dcLinkId = GetDefaultDcLinkId();
            if (dcLinkId is null)
            {
                var multiAxisGroup = graph.GetWriter(_multiAxisGroup);
                var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                dcLinkId = _multiAxisStructureManipulator.CreateNewDcLinkInMultiGroup(multiAxisGroup, versionInfo);
            }

            // The link is fetched from the graph, so callers get the graph's group both when it
            // already existed and when it was just created.
            return graph.GetExtensibleGroup(dcLinkId);
        }

        public IReadOnlyList<string> GetControlElectonicsIds()
        {
            // Only direct child groups that are control electronics are collected.
            var listOfAxesIds = new List<string>();
            listOfAxesIds.AddRange(_multiAxisGroup.GetGroups()
                .Where(g => g.IsControlElectronics())
                .Select(controlElectronics => controlElectronics.Id));

            return listOfAxesIds.ToList();
        }

        public IReadOnlyList<string> GetPowerSupply24vIds()
        {
            var listOfAxesIds = new List<string>();
            // Unlike the other id lists, 24 V power supplies are found among the group's devices,
            // not its child groups.
            listOfAxesIds.AddRange(_multiAxisGroup.GetDevices()
                .Where(g => g.IsPowerSupply24V())
                .Select(p => p.Id));

            return listOfAxesIds.ToList();
        }
    }
}
