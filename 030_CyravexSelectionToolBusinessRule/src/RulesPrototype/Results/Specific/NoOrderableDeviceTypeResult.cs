/*
 * Reports that a device type id has no orderable device type.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class NoOrderableDeviceTypeResult : IResult
    {
        public NoOrderableDeviceTypeResult(IBusinessObject device, string deviceTypeId)
        {
            AssociatedObject = device;
            DeviceTypeId = deviceTypeId;
        }

        /// <summary>
        /// The id string is kept exactly as the rule passed it.
        /// </summary>
        public string DeviceTypeId { get; }

        public IBusinessObject AssociatedObject { get; }
    }
}
