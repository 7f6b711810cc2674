/*
 * Releases the axes of deleted control units. When a control unit device is removed outside a
 * removal of a control electronics group, Then unassigns, through the project's control
 * electronics, every target that a removed logical connection of that control unit pointed to.
 */
using Desktop.Common.Infrastructure.Commons.Attributes;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules
{
    /// <summary>
    /// Removes all axes from the network (dissociates them), when their related control unit gets deleted.
    /// </summary>
    [UsesTranslation]
    public class RemoveAxisFromNetworkWhenCuDeletedRule : IGraphManipulationRule
    {
        #region Fields

        private readonly IProject _project;

        #endregion

        #region Properties

        /// <summary>
        /// Taken from the runtime type, so a subclass reports its own name.
        /// </summary>
        public string Name => GetType().Name;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public RemoveAxisFromNetworkWhenCuDeletedRule(IProject project)
        {
            _project = project;
        }

        #endregion

        #region IGenericRuleBase

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }

            // Removing a control electronics group in the same change set suppresses the rule.
            return changeSet.IsDeviceRemoved(ControlUnitDeviceType.SizerDeviceTypeId) && !changeSet.IsExtensibleGroupRemoved<ControlElectronicsGroupType>();
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            foreach (string controlUnitId in changeSet.GetRemovedDeviceIds(ControlUnitDeviceType.SizerDeviceTypeId))
            {
                // Removed connections are matched by source id only, without filtering on
                // connection type, and the query of their target ids is passed on unevaluated.
                var removedAxisConnections = changeSet
                    .RemovedLogicalConnections
                    .Where(x => x.Source.Id == controlUnitId)
                    .Select(x => x.Target.Id);

                _project.ControlElectronics.UnassignPropertyContainerInRule(graph, controlUnitId, removedAxisConnections);
            }
        }
        #endregion
    }
}
