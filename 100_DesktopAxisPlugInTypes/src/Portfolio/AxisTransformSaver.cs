/*
 * Applies a batch of axis transform results to the project. Each result's portfolio selection data
 * is written onto its axis. Afterwards, one DcLinkRelevantPortfolioChange is dispatched per DC
 * link for the coupled axes that were touched. Save runs SaveInTransaction through SizerCommand,
 * which hands in the graph. The per-link grouping dictionary is filled during the loop and emptied
 * after dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Axis.DomainModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.Portfolio
{
    public sealed class AxisTransformSaver : IAxisTransformSaver
    {
        private readonly IProject _project;
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;
        private readonly IReadOnlyList<AxisTransformResult> _axisTransformResults;
        /// <summary>
        /// Groups results by the DC link id of their axis. Only coupled single or multi axes with
        /// an assigned link are added, and the dictionary is cleared after each dispatch.
        /// </summary>
        private readonly Dictionary<string, List<AxisTransformResult>> _axisTransformsPerDcLink;

        public AxisTransformSaver(IProject project,
            IGraphChangeDispatcher graphChangeDispatcher,
            IReadOnlyList<AxisTransformResult> axisTransformResults)
        {
            _project = project;
            _graphChangeDispatcher = graphChangeDispatcher;
            _axisTransformResults = axisTransformResults;

            _axisTransformsPerDcLink = new Dictionary<string, List<AxisTransformResult>>();
        }

        public void Save()
        {
            // Wraps SaveInTransaction in a command with this id; the command supplies the graph
            // that the writes go to.
            SizerCommand.CreateAndExecute("ID_ChangedPortfolioSelectionData",
                graph => { SaveInTransaction(graph); }
            );
        }

        public void SaveInTransaction(IGraph graph)
        {
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            foreach (AxisTransformResult result in _axisTransformResults)
            {
                // A result whose AxisId is not in the project aborts the remaining results with an
                // exception, so no DC link change is dispatched for that call.
                IAxis axis = _project.GetAxis(result.AxisId) ?? throw new InvalidOperationException("Could not found axis");
                axis.GetPortfolioSettings()
                    .SetSelectionDataInTransaction(graph, result.Portfolio, result.LoadModelType, result.UpdatedAxisArticles,
                        result.UpdatedControlUnitArticles);
                // Grouping happens after the write, so the dispatched change refers to an axis
                // whose selection data is already set.
                StoreDcLinkRelevantChangeIfNeeded(axis, result);
            }

            // Dispatch runs once after all results, so axes sharing a link are reported together.
            // For example, results for axes A and B on link L give one change for L carrying both
            // portfolios.
            DispatchDcLinkRelevantChanges(graph);
        }

        private void DispatchDcLinkRelevantChanges(IGraph graph)
        {
            foreach (KeyValuePair<string, List<AxisTransformResult>> kvp in _axisTransformsPerDcLink)
            {
                // Keyed by AxisId; two results for the same axis on one link would make
                // ToDictionary throw.
                var portfolios = kvp.Value.ToDictionary(x => x.AxisId, x => x.Portfolio);
                _graphChangeDispatcher.Dispatch(new DcLinkRelevantPortfolioChange(graph, kvp.Key,
                    portfolios));
            }

            // Clearing keeps a second SaveInTransaction on the same saver from dispatching these
            // links again.
            _axisTransformsPerDcLink.Clear();
        }

        private void StoreDcLinkRelevantChangeIfNeeded(IReadOnlyAxis axis, AxisTransformResult result)
        {
            var dcLinkId = axis.GetAssignedDcLinkId();
            // An axis counts only if it has a non-empty DC link id and is coupled single or multi.
            // Other axes are written but never dispatched.
            if (string.IsNullOrEmpty(dcLinkId) || !axis.GetAxisKind().IsCoupledSingleOrMulti())
            {
                return;
            }

            if (_axisTransformsPerDcLink.TryGetValue(dcLinkId, out var list))
            {
                list.Add(result);
            }
            else
            {
                _axisTransformsPerDcLink.Add(dcLinkId, [result]);
            }
        }
    }
}
