/*
 * Disconnects line modules from their control units when a change set shows that a line module of
 * the sizer line module device type has lost its "OrdNmb_Basetype" value. When filters the change
 * set by device type and property. Then gathers the ids of modules whose base type is now null or
 * empty, and removes each matching control unit to line module logical connection across all
 * control electronics groups. The rule keeps no state between calls and works only on the graph
 * and change set it is given.
 */
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.CE.Infrastructure.Rules.LineModule
{
    public class RemoveDeletedLineModuleBaseTypeFromSelectionListRule : IGraphManipulationRule
    {
        public string Name => nameof(RemoveDeletedLineModuleBaseTypeFromSelectionListRule);

        /// <summary>
        /// Returns false for a null change set. Otherwise it only reports whether the base type
        /// property changed, not whether it became empty; Then makes that check.
        /// </summary>
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }
            return changeSet.AreDevicePropertiesChanged(LineModuleDeviceType.SizerDeviceTypeId,
                                                        new[] { "OrdNmb_Basetype" });
        }

        public void Then(
            IGraph graph,
            GraphChangeSet changeSet)
        {
            // Both null guards turn Then into a no-op instead of a throw when no change set or
            // graph is supplied.
            if (changeSet == null)
            {
                return;
            }

            if (graph == null)
            {
                return;
            }
            // No id means no line module lost its base type, so the graph is left
            // unchanged.
            string[] changedLineModuleIds = GetChangedLineModuleIds(changeSet);
            if (changedLineModuleIds.Length == 0)
            {
                return;
            }

            foreach (var controlElectronics in graph.GetExtensibleGroups(
                         ControlElectronicsGroupType.GetInstance()))
            {
                foreach (var controlUnit in controlElectronics.GetDevices())
                {
                    var lineModuleConnection = new LogicalConnectionWrapper(controlUnit,
                                                                            LogicalConnectionGuids
                                                                                .ControlUnitLineModuleConnection);
                    // Example: with ids A and B, and a control unit connected to A and C, only A
                    // is disconnected and C stays.
                    foreach (string changedId in changedLineModuleIds)
                    {
                        // Disconnect is called only when a connection to that id currently exists,
                        // so units linked to other modules are left alone.
                        if (lineModuleConnection.GetConnections().Any(c => c.Target.Id == changedId))
                        {
                            lineModuleConnection.Disconnect(changedId);
                        }
                    }
                }
            }
        }

        private string[] GetChangedLineModuleIds(GraphChangeSet changeSet)
        {
            string lineModuleDeviceTypeId = LineModuleDeviceType.SizerDeviceTypeId.ToString();
            // Distinct folds repeated changes of the same device into one id; every module that
            // emptied its base type in the change set is returned.
            return changeSet.DeviceChanges.Where(dc => dc.Device.DeviceType.DeviceTypeId == lineModuleDeviceTypeId).Where(dc => dc.PropertyName == "OrdNmb_Basetype").Where(dc => IsLineModuleBaseTypeEmpty(dc.Device)).Select(dc => dc.Device.Id).Distinct().ToArray();
        }

        /// <summary>
        /// Null and empty strings both count as an emptied base type.
        /// </summary>
        private bool IsLineModuleBaseTypeEmpty(IReadOnlyPropertyContainer lineModule)
        {
            return string.IsNullOrEmpty(
                lineModule.RestoreString("OrdNmb_Basetype"));
        }
    }
}
