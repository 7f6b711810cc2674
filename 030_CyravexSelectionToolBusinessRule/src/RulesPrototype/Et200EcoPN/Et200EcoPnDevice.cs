/*
 * Adapts a solution-graph device for the Et200EcoPn rules and lists its ports, each pairing a port
 * number with a connected module; Ports is rebuilt on every read.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200EcoPN
{
    internal class Et200EcoPnDevice : DeviceBase, IEt200EcoPnDevice
    {
        private readonly Device _device;

        public Et200EcoPnDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
        {
            _device = device;
        }

        public IEnumerable<Et200EcoPnPort> Ports
        {
            get
            {
                // Only the first Module article is treated as the electronics module, and a device
                // without one has no ports.
                var electronicsModuleArticle = _device.GetArticlesAll<Module>(SolutionGraph).FirstOrDefault();
                if (electronicsModuleArticle == null)
                {
                    return Enumerable.Empty<Et200EcoPnPort>();
                }

                // If GetConnections returns null, the ?. operators make Ports itself return null
                // rather than an empty sequence.
                var connectionsOfElectronicsModule = ConnectionHelper.GetConnections(SolutionGraph, electronicsModuleArticle)?.Select(IoLinkBusinessHelper.CreateDevicePort);

                // Each port takes Item2 as the port number and the first Module article found
                // under Item1, wrapped by the solution adapter.
                return connectionsOfElectronicsModule?.Select(p =>
                    new Et200EcoPnPort(p.Item2, SolutionAdapter.CreateModule(p.Item1.GetArticlesAll<Module>(SolutionGraph).FirstOrDefault())));
            }
        }
    }

    /** Helper object to represent device ports */
    internal class Et200EcoPnPort
    {
        public Et200EcoPnPort(int port, IModule module)
        {
            Port = port;
            Module = module;
        }

        public int Port { get; }
        public IModule Module { get; }
    }

}
