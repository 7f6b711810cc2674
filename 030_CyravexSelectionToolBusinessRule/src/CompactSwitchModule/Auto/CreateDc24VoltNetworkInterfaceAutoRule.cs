/*
 * Applies the shared 24 V DC network-interface creation to the compact switch module and classes
 * every such device as one without racks. The base class does the creation. This subclass only
 * answers the three rack questions and marks itself done after the base Then, which the phase's
 * completion rule waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Diagnostics;

namespace Cyravex.SelectionTool.Business.Rules.CompactSwitchModule.Auto
{
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        #region Protected Instance Methods
        /// <summary>
        /// All three answers are constants that ignore the graph and the device: never normal
        /// racks, always no racks, never switch racks.
        /// </summary>
        protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device) { return false; }
        protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device) { return true; }
        protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device) { return false; }

        #endregion

        #region Public Instance Methods

        public override void Then()
        {
            base.Then();
            MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }
        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            IterateDevices(device => device.DeviceTypeId == "CompactSwitchModule");

            return true;
        }
        #endregion
    }
}
