/*
 * Adapts a model device to IS71500Device on top of DeviceBase and gives rules access to its
 * properties.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using DeviceProperties = Cyravex.Business.SelectionTool.RulePrototype.DeviceProperties;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500
{
    internal class S71500Device(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
        : DeviceBase(device, ruleEngineServiceWrapper), IS71500Device
    {
        private readonly Device _device = device;

        /// <summary>
        /// Builds a new DeviceProperties wrapper over the model device on every read.
        /// </summary>
        public IDeviceProperties DeviceProperties => new DeviceProperties(_device);

        /// <summary>
        /// A property counts as true when the value read under its key passes IsTruthy.
        /// </summary>
        public bool IsPropertyTrue(string propertyKey) => _device.GetProperty(propertyKey).IsTruthy();
    }
}
