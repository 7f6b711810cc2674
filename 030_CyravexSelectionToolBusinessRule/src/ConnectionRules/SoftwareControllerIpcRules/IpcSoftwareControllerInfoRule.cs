/*
 * Checks one IPC device at a time. It takes the IPC's article number and its connected software
 * controller, then the IPC mapping for that controller and the IPC's device type, and collects the
 * warning state of each mapping component that warns for that article number. With no warnings the
 * device conforms. Otherwise a violation carries the device name and one hint text id per warning.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules
{
    public class IpcSoftwareControllerInfoRule : IpcSoftwareControllerRuleBase
    {
        #region Constructors

        public IpcSoftwareControllerInfoRule()
        {
            RuleType = "Info";
        }

        #endregion

        #region Methods
        #region Protected
        
        protected override void CheckForViolations(Device device)
        {
            // The lazy sequence is materialised once, so the iterator runs a single time for both
            // Any and Select.
            var mlfbInfoConflicts = MlfbInfoConflicts(device).ToList();

            if (!mlfbInfoConflicts.Any())
            {
                AddConformity(device);
                return;
            }

            // Each warning state becomes a TextId of type HintText. Duplicate warnings are not
            // merged.
            var textIds = new Cyravex.Business.ValueObjects.TextIdCollection(mlfbInfoConflicts.Select(w => new Cyravex.Business.ValueObjects.TextId(w.TextId, Cyravex.Business.ValueObjects.TextTypes.HintText)));
            AddViolation(device, device.Name, textIds);
        }

        #endregion

        #region Private

        /// <summary>
        /// Yields nothing when the IPC article number, the connected controller or the mapping is
        /// null, and CheckForViolations reports those cases as conformity.
        /// </summary>
        private IEnumerable<IpcState> MlfbInfoConflicts(Device ipc)
        {
            var ipcMlfb = GetIpcMlfb(ipc);
            if (ipcMlfb == null) yield break;

            var softwareControllerMlfb = GetConnectedSoftwareController(ipc);
            if (softwareControllerMlfb == null) yield break;

            var ipcMapping = GetIpcMapping(softwareControllerMlfb, ipc.DeviceTypeId);
            if (ipcMapping == null) yield break;

            foreach (var ipcComponent in ipcMapping.Components)
            {
                if (ipcComponent.HasWarning(ipcMlfb)) yield return ipcComponent.WarningState;
            }
        }

        #endregion

        #endregion
    }
}
