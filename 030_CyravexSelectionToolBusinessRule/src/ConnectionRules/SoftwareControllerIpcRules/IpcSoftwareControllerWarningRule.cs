/*
 * Reports an IPC whose article has error states in the mapping for its connected software
 * controller. CheckForViolations gathers those states through MlfbWarningConflicts. It records a
 * conformity when there are none, and otherwise a violation carrying the device name and the
 * states' feedback texts.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Business.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules
{
    public class IpcSoftwareControllerWarningRule : IpcSoftwareControllerRuleBase
    {
        #region Public Constructors

        [DebuggerNonUserCode]
        public IpcSoftwareControllerWarningRule()
        {
            RuleType = "Warning";
        }
        #endregion

        #region Protected Instance Methods

        protected override void CheckForViolations(Device device)
        {
            // The lazy iterator is materialized once, so it is both tested for emptiness and
            // projected without running the lookups twice.
            var conflicts = MlfbWarningConflicts(device).ToList();
            if (!conflicts.Any())
            {
                AddConformity(device);
                return;
            }
            
            // Each state's TextId is wrapped as a feedback-type TextId. The resulting collection
            // is the second involved object, after the device name.
            var involvedIpcStatesWithText = new TextIdCollection(conflicts.Select(w => new TextId(w.TextId, TextTypes.Feedback)));
            AddViolation(device, device.Name, involvedIpcStatesWithText!);
        }
        #endregion
        #region Private Instance Methods

        /// <summary>
        /// Yields nothing when the IPC article, the connected controller or the mapping is missing,
        /// so such an IPC counts as conforming.
        /// </summary>
        private IEnumerable<IpcState> MlfbWarningConflicts(Device ipc)
        {
            var ipcMlfb = GetIpcMlfb(ipc);
            if (ipcMlfb == null)
                yield break;

            // get given softwarecontroller mlfb
            var softwareControllerMlfb = GetConnectedSoftwareController(ipc);
            if (softwareControllerMlfb == null)
                yield break;

            var ipcMapping = GetIpcMapping(softwareControllerMlfb, ipc.DeviceTypeId);

            if (ipcMapping == null)
                yield break;

            foreach (var component in ipcMapping.Components)
            {
                // Components whose HasError is false for this IPC article number are skipped, and
                // each remaining one contributes its ErrorState. For example, three components
                // with one error give one state and one violation.
                if (!component.HasError(ipcMlfb))
                    continue;

                yield return component.ErrorState;
            }
        }
        #endregion
    }
}
