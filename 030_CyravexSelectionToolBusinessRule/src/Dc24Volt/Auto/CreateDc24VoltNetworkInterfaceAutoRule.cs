/*
 * Tells the base network-interface rule which device types get a Dc24Volt interface and how each
 * is laid out: one list of types with normal racks, one list without racks, and no switch-rack
 * types at all. When waits for SetMandatoryInfeedAutoRule and, if the base When succeeds, iterates
 * devices whose type is in either list. Then runs the base step and marks the rule done, which
 * SetDefaultValuesAutoRule waits for.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    /// <summary>
    /// Erstellt NetworkInterfaces für Dc24VoltNetworkType
    /// </summary>
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        #region Properties

        /// <summary>
        /// DeviceTypes on which Dc24Volt can be. These devices do not have normal racks.
        /// </summary>
        private static IEnumerable<string> DeviceTypesWithoutRacks
        {
            get
            {
                // This is a lazy iterator: every access to the property re-enumerates the source
                // lists, and the four literal types are appended after them.
                foreach (var deviceType in DeviceTypes.OtherDevices.All)
                {
                    yield return deviceType;
                }

                foreach (var deviceType in DeviceTypes.Panel.GetAllPanels())
                {
                    yield return deviceType;
                }

                foreach (var deviceType in DeviceTypes.Ipc.GetAll())
                {
                    yield return deviceType;
                }

                yield return "IWLAN";
                yield return "Im174";
                yield return "Y_LINK";
                yield return "CompactRtu";
            }
        }

        /// <summary>
        /// DeviceTypes on which Dc24Volt can be. These devices have normal racks.
        /// </summary>
        private static IEnumerable<string> DeviceTypesWithRacks
        {
            get
            {
                // S7_1500 is the only controller type excluded from this list.
                foreach (var deviceType in Controller.All.Except(new List<string>(6) { "S7_1500" }))
                {
                    yield return deviceType;
                }

                // Im174 and Y_LINK are removed from the IO systems here because the list without
                // racks yields them, so they are treated as devices without racks.
                foreach (var deviceType in IoSystems.All.Except(new[] { "Im174", "Y_LINK" }))
                {
                    yield return deviceType;
                }
                yield return "MS_M200D";

                yield return "DalrilinRelais";
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
        {
            return DeviceTypesWithRacks.Contains(device.DeviceTypeId);
        }

        /// <inheritdoc />
        protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
        {
            return DeviceTypesWithoutRacks.Contains(device.DeviceTypeId);
        }

        /// <inheritdoc />
        protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
        {
            // No device type is classified as having switch racks in this rule.
            return false;
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!IsDone<SetMandatoryInfeedAutoRule>())
            {
                return false;
            }

            // This is a deferred sequence, so each Contains call in the predicate below re-runs
            // both iterators for every device checked.
            var deviceTypes = DeviceTypesWithRacks.Concat(DeviceTypesWithoutRacks);

            if (base.When())
            {
                IterateDevices(d => deviceTypes.Contains(d.DeviceTypeId));
            }

            // Returns true once the prerequisite is done, even when the base When reports false.
            return true;
        }

        #endregion
    }
}
