/*
 * Wraps a model device as a business object, exposing its type id, and counts another wrapper as
 * equal when that wrapper's Identifiable equals this device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results
{
    public class DeviceBusinessObject(Device device) : IBusinessObject
    {
        private readonly Device _device = device;

        public string DeviceTypeId => _device.DeviceTypeId;

        public bool Equals(IBusinessObject? other) => other is DeviceBusinessObject o && o.Identifiable.Equals(_device);

        public Identifiable Identifiable => _device;
    }
}
