/*
 * Adapts a model device as an IS71500DriveControllerDevice, exposing its name, its id and the CPU
 * modules plugged into its racks.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController
{
    internal class S71500DriveControllerDevice : DeviceBase, IS71500DriveControllerDevice
    {
        private readonly Device _device;

        public S71500DriveControllerDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
            : base(device, ruleEngineServiceWrapper)
        {
            _device = device;
            DeviceId = device.Id;
        }

        public string Name => _device.Name;

        /// <summary>
        /// A module counts as a CPU when the product service places its Mlfb in the Cpu article
        /// group.
        /// </summary>
        private bool IsCpu(Module module) =>
            ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
        
        public string DeviceId { get; }

        /// <summary>
        /// Each read queries the racks through the solution graph again and filters the CPUs
        /// eagerly into a list. It then wraps each one lazily, so every enumeration calls
        /// CreateModule again.
        /// </summary>
        public IEnumerable<IModule> Cpus => _device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
            .Where(IsCpu).ToList()
            .Select(i => SolutionAdapter.CreateModule(i));
    }
}
