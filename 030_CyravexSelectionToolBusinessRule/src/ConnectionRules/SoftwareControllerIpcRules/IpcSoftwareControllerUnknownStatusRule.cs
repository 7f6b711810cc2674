using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;

namespace Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules
{
    public class IpcSoftwareControllerUnknownStatusRule : IpcSoftwareControllerRuleBase
    {
        #region Public Constructors

        [DebuggerNonUserCode]
        public IpcSoftwareControllerUnknownStatusRule()
        {
            RuleType = "Warning";
        }
        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// A device with an unknown status is a violation. Every other outcome, including a missing
        /// article or a missing controller, counts as a conformity.
        /// </summary>
        protected override void CheckForViolations(Device device)
        {
            if (!HasUnknownStatus(device))
            {
                AddConformity(device);
            }
            else
            {
                AddViolation(device);
            }
        }
        #endregion
        #region Private Static Methods

        /// <summary>
        /// A status is known if the component reports ok, warning or error for this order number.
        /// </summary>
        private static bool HasKnownStatus(string ipcMlfb, IpcComponent component)
        {
            var ok = component.IsOk(ipcMlfb);
            var warning = component.HasWarning(ipcMlfb);
            var error = component.HasError(ipcMlfb);
            return ok || warning || error;
        }
        #endregion
        #region Private Instance Methods

        private bool HasUnknownStatus(Device ipc)
        {
            var ipcMlfb = GetIpcMlfb(ipc);
            // Without an IPC article or a connected controller there is nothing to compare, so the
            // status is not treated as unknown.
            if (ipcMlfb == null)
                return false;

            // get given softwarecontroller mlfb
            var softwareControllerMlfb = GetConnectedSoftwareController(ipc);
            if (softwareControllerMlfb == null)
                return false;

            var ipcMapping = GetIpcMapping(softwareControllerMlfb, ipc.DeviceTypeId);

            // A controller with no mapping for this IPC device type leaves the status unknown.
            if (ipcMapping == null)
                return true;

            // for the given ipc, there is an mapping of all hardware/software/firmware versions
            // either there should be a software controller which states things are fine at every hardware or software/firmware version

            // or the software controller states on which firmware versions
            // we need to state a warning if the given hardware version makes the software controller state a warning
            // we need to state an error if the given hardware version makes the software controller state an error

            // if this given ipc hardware version is not handled by any software controller state,
            // then this rule applies
            foreach (var component in ipcMapping.Components)
            {
                // we do not have any state if this is true
                if (!HasKnownStatus(ipcMlfb, component))
                    return true;
            }

            // Every component gave a known status, and so does an empty component list.
            return false;
        }
        #endregion
    }
}
