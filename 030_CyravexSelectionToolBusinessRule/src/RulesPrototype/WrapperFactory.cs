/*
 * Builds the typed wrappers that rules see over nodes of one solution graph. The constructor wires
 * a single SolutionAdapter into both the shared service wrapper and the ET200SP HA adapter, so
 * every wrapper works against the same graph and services. Each device method picks Device nodes
 * by an exact DeviceTypeId literal, and the network methods pick networks by NetworkType. All
 * results are lazy LINQ queries: each enumeration rereads the graph and creates fresh wrapper
 * instances.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200EcoPN;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.GeneralDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic;
using ModelNetwork = Cyravex.Business.SelectionTool.Model.Network.Network;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype
{
    internal sealed class WrapperFactory : IWrapperFactory
    {
        /// <summary>
        /// Handed to every wrapper the factory creates; it carries the graph, product service,
        /// calculation locator, solution adapter and device factory.
        /// </summary>
        private readonly RuleEngineServiceWrapper _services;
        /// <summary>
        /// Used only for ET200SP HA devices, which take it in addition to the shared services.
        /// </summary>
        private readonly IEt200SpHaSolutionAdapter _spHaSolutionAdapter;

        public WrapperFactory(ISolutionGraph graph, IProductService productService, ICalculationServiceLocator calculationServiceLocator, IDeviceFactoryService deviceFactoryService)
        {
            // The same adapter instance goes into both objects below, so they see one consistent
            // view of the graph.
            var solutionAdapter = new SolutionAdapter(graph, productService, calculationServiceLocator, deviceFactoryService);
            _services = new RuleEngineServiceWrapper(productService, graph, calculationServiceLocator, solutionAdapter, deviceFactoryService);
            _spHaSolutionAdapter = new Et200SpHaSolutionAdapter(graph, productService, solutionAdapter, deviceFactoryService);
        }

        public IEnumerable<IGeneralDevice> GeneralDevices()
        {
            // Wraps every Device node regardless of type, so a device also returned by a typed
            // method below appears here too.
            return AllDevices().Select(d => new GeneralDevice(d, _services));
        }

        public IEnumerable<IEt200AlDevice> Et200Als()
        {
            return Devices("ET200_AL").Select(d => new Et200AlDevice(d, _services));
        }

        public IEnumerable<IEt200IspDevice> Et200Isps()
        {
            return Devices("ET200_ISP").Select(d => new Et200IspDevice(d, _services));
        }

        public IEnumerable<IEt200SpDevice> Et200Sps()
        {
            return Devices("ET200_SP").Select(d => new Et200SpDevice(d, _services));
        }

        public IEnumerable<ET200BL.IEt200BlDevice> Et200Bls()
        {
            return Devices("ET200_BL").Select(d => new ET200BL.Et200BlDevice(d, _services));
        }

        public IEnumerable<Et200Pro.IEt200ProDevice> Et200Pros()
        {
            return Devices("ET200_PRO").Select(d => new Et200ProDevice(d, _services));
        }

        public IEnumerable<IEt200SpHaDevice> Et200SpHas()
        {
            // The only wrapper constructed with an extra adapter argument.
            return Devices("ET200_SP_HA").Select(d => new Et200SpHaDevice(d, _spHaSolutionAdapter, _services));
        }

        public IEnumerable<IEt200MpDevice> Et200Mps()
        {
            return Devices("ET200_MP").Select(d => new Et200MpDevice(d, _services));
        }

        public IEnumerable<IEt200EcoPnDevice> Et200EcoPns()
        {
            return Devices("ET200_ECOPN").Select(d => new Et200EcoPnDevice(d, _services));
        }

        public IEnumerable<IIoLinkDevice> IoLinks()
        {
            return Devices("IoLink").Select(d => new IoLinkDevice(d, _services));
        }

        public IEnumerable<IS71500DriveControllerDevice> S71500DriveControllers()
        {
            return Devices("S7_1500_Drive_Controller").Select(d => new S71500DriveControllerDevice(d, _services));
        }

        public IEnumerable<IS71500Device> S71500s()
        {
            return Devices("S7_1500").Select(d => new S71500Device(d, _services));
        }

        public IEnumerable<IScalanceXm400Device> ScalanceXm400s()
        {
            return Devices("ScalanceXM400").Select(d => new ScalanceXm400Device(d, _services));
        }

        public IEnumerable<IScalanceWithRackDevice> ScalancesWithRack()
        {
            // Four type ids share one wrapper class; results come grouped in this order, all
            // "ScalanceXRM300" devices first, then "ScalanceXC300", "ScalanceXCM300" and
            // "ScalanceXCH300".
            return Devices("ScalanceXRM300").Select(d => new ScalanceWithRackDevice(d, _services))
                .Concat(Devices("ScalanceXC300").Select(d => new ScalanceWithRackDevice(d, _services)))
                .Concat(Devices("ScalanceXCM300").Select(d => new ScalanceWithRackDevice(d, _services)))
                .Concat(Devices("ScalanceXCH300").Select(d => new ScalanceWithRackDevice(d, _services)));
        }

        public IEnumerable<ISiplusRicDevice> SiplusRics()
        {
            // Each enumeration creates new SiplusRicDevice objects, which keep no state beyond the
            // wrapped device.
            return Devices("SiplusRic").Select(d => new SiplusRicDevice(d, _services));
        }

        public IEnumerable<ISentronDevice> SentronDevices()
        {
            return Devices("Sentron").Select(d => new SentronDevice(d, _services));
        }

        public IEnumerable<IS7LogoDevice> S7LogoDevices()
        {
            return Devices("LOGO8").Select(d => new S7LogoDevice(d, _services));
        }

        public IEnumerable<INetwork> Networks()
        {
            // Networks whose type is not one of the communication types, such as "Dc24Volt", are
            // left out here.
            return _services.SolutionGraph.GetIdentifiables<ModelNetwork>()
                .Where(IsCommunicationNetwork)
                .Select(x => new Network.Network(x, _services));
        }

        public IEnumerable<IDc24VoltCircuit> Dc24VoltCircuits()
        {
            // Disjoint from Networks, because "Dc24Volt" is not among the communication network
            // types.
            return _services.SolutionGraph.GetIdentifiables<ModelNetwork>()
                .Where(IsDc24VoltCircuit)
                .Select(x => new Dc24VoltCircuit(x, _services));
        }

        /// <summary>
        /// Plain string equality, so the match is case-sensitive and ordinal; a node that is not a
        /// Device is skipped, and a device whose DeviceTypeId is null never matches.
        /// </summary>
        private IEnumerable<Device> Devices(string deviceTypeId)
        {
            return _services.SolutionGraph.Nodes
                .OfType<Device>()
                .Where(d => d.DeviceTypeId == deviceTypeId);
        }

        private IEnumerable<Device> AllDevices()
        {
            return _services.SolutionGraph.Nodes
                .OfType<Device>();
        }

        private static bool IsCommunicationNetwork(ModelNetwork network)
        {
            // A network with type "Profibus" passes; one with "profinet" does not, since the
            // pattern compares exact constant strings.
            return network.NetworkType is
                "Profinet" or
                "Profibus" or
                "AsInterface" or
                "Ethernet" or
                "IoLink";
        }

        private static bool IsDc24VoltCircuit(ModelNetwork network)
        {
            return network.NetworkType == "Dc24Volt";
        }
    }
}
