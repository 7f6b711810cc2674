/*
 * Reports that the number of IO devices connected to a device exceeds its limit, with both counts
 * and a device name.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class IoDevicesConnectedExceededResult : IResult
    {
        public IoDevicesConnectedExceededResult(IBusinessObject associatedObject, int connectedDevices, int maxConnectedDevices, string deviceName)
        {
            AssociatedObject = associatedObject;
            ConnectedDevices = connectedDevices;
            MaxConnectedDevices = maxConnectedDevices;
            DeviceName = deviceName;
        }

        /// <summary>
        /// Both counts are stored as passed with no comparison here; for example, 130 connected
        /// against a maximum of 128 is kept as 130 and 128.
        /// </summary>
        public int ConnectedDevices { get; }
        public int MaxConnectedDevices { get; }

        public string DeviceName { get; }

        public IBusinessObject AssociatedObject { get; }
    }
}
