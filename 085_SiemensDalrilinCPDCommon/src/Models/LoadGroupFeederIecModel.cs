/*
 * An IEC load feeder that also records its position within a load group, the group's feeder count
 * and the group protection device's Mlfb value.
 */
namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;
    using System.Diagnostics;

    [DebuggerDisplay("{Group.GetFullGroupPath()} - LoadFeeders: {LoadFeeders.Count.ToString()}")]
    public class LoadGroupFeederIecModel : LoadFeederIecModel
    {
        public int TotalFeedersInLoadGroup { get; set; }

        public int PostionInLoadGroup { get; set; }

        public string GroupProtectionDeviceMlfb { get; set; }

        /// <summary>
        /// Passes all four arguments unchanged to the base constructor.
        /// </summary>
        public LoadGroupFeederIecModel(IReadOnlyGroup @group, IElectricalLoadIec electricalLoad, IFeederIec feeder, bool isControlDeviceStatusOk)
            : base(@group, electricalLoad, feeder, isControlDeviceStatusOk)
        {
        }
    }
}
