/*
 * Turns solution-graph model objects into the wrappers that rules work with, and maps module
 * wrappers back to model objects. Each wrapper gets the shared graph, the product service and this
 * adapter itself, so wrappers build further wrappers through it: a rack's slots come from
 * CreateSlot, and a slot's plugged module comes from CreateModule. Null variants are used where no
 * model object exists. A 24 V interface whose type is missing or None becomes a null interface.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General
{
    public class SolutionAdapter : ISolutionAdapter
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        private readonly ICalculationServiceLocator _calculationServiceLocator;
        private readonly IDeviceFactoryService _deviceFactoryService;

        public SolutionAdapter(ISolutionGraph solutionGraph, IProductService productService,
            ICalculationServiceLocator calculationServiceLocator, IDeviceFactoryService deviceFactoryService)
        {
            _solutionGraph = solutionGraph;
            _productService = productService;
            _calculationServiceLocator = calculationServiceLocator;
            _deviceFactoryService = deviceFactoryService;
        }

        public IModule CreateModule(Cyravex.Business.SelectionTool.Model.Module module)
        {
            // Each call looks up the owning device in the graph and asks the device factory for
            // its modifier. Nothing is cached, so repeated calls build new wrappers.
            var device = module.GetDevice(_solutionGraph);
            var deviceModifier = _deviceFactoryService.GetDeviceModifier(_solutionGraph, device);
            return new RulesPrototype.General.Module(module, _productService, _solutionGraph, this, deviceModifier);
        }

        public IPluggedModule CreatePluggedModule(Cyravex.Business.SelectionTool.Model.Module module)
        {
            var device = module.GetDevice(_solutionGraph);
            var deviceModifier = _deviceFactoryService.GetDeviceModifier(_solutionGraph, device);
            return new PluggedModule(module, _productService, _solutionGraph, this, deviceModifier);
        }

        /// <summary>
        /// A rack can also be wrapped as a module, so rules can handle it through IModule.
        /// </summary>
        public IModule CreateModule(Cyravex.Business.SelectionTool.Model.Rack rack)
        {
            var device = rack.GetDevice(_solutionGraph);
            var deviceModifier = _deviceFactoryService.GetDeviceModifier(_solutionGraph, device);
            return new RulesPrototype.General.Module(rack, _productService, _solutionGraph, this, deviceModifier);
        }

        public IModule CreateNullModule() { return new NullModule(); }

        /// <summary>
        /// Maps a wrapper back to its model module by Id through the graph; the null placeholder
        /// maps to null.
        /// </summary>
        public Cyravex.Business.SelectionTool.Model.Module? ResolveModule(IModule module)
        {
            if (module is NullModule)
            {
                return null;
            }

            return _solutionGraph.GetIdentifiable<Cyravex.Business.SelectionTool.Model.Module>(module.Id)!;
        }

        /// <summary>
        /// Each rack gets its own new Et200SpHaSlotValidator, whatever the device.
        /// </summary>
        public IRack CreateRack(Cyravex.Business.SelectionTool.Model.Rack rack) =>
            new RulesPrototype.General.RackDevice.Rack(rack, _solutionGraph, this, new Et200SpHaSlotValidator());

        public IRack CreateNullRack() => new NullRack();

        public IAccessory CreateAccessory(Cyravex.Business.SelectionTool.Model.Accessory accessory) =>
            new RulesPrototype.General.Accessory(accessory, _productService, _solutionGraph);

        public IAccessory CreateNullAccessory() => new NullAccessory();

        public ISlot CreateSlot(Cyravex.Business.SelectionTool.Model.Slot slot, IEnumerable<IModule> pluggedModules) =>
            new RulesPrototype.General.RackDevice.Slot(slot, _solutionGraph, pluggedModules, this, _productService);

        /// <summary>
        /// The 24 V calculation service is fetched from the locator on every call.
        /// </summary>
        public IDc24VoltInterfaceSet CreateDc24VoltInterfaceSet(Cyravex.Business.SelectionTool.Model.Article forArticle) =>
            new Dc24VoltInterfaceSet(
                forArticle,
                _solutionGraph,
                _calculationServiceLocator.GetDc24VoltCalculationService(_productService));

        public IDc24VoltInterfaceSet CreateNullDc24VoltInterfaceSet() => new NullDc24VoltInterfaceSet();

        public IDc24VoltInterface CreateDc24VoltInterface(Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface) =>
            ToInterface(networkInterface);

        private static IDc24VoltInterface ToInterface(Cyravex.Business.SelectionTool.Model.Network.NetworkInterface dc24VoltInterface)
        {
            var dc24VoltType = Dc24VoltType(dc24VoltInterface);

            // The type comes from the interface's Dc24VoltInterfaceType property. A missing or
            // non-string value gives null, which is treated as None; None yields a
            // NullDc24VoltInterface.
            var interfaceType = dc24VoltType?.ToDc24VoltInterfaceType() ?? Dc24VoltInterfaceType.None;
            if (interfaceType == Dc24VoltInterfaceType.None)
            {
                return new NullDc24VoltInterface();
            }

            return new Dc24VoltInterface(dc24VoltInterface);
        }

        /// <summary>
        /// Also returns null when the interface itself is null.
        /// </summary>
        private static string? Dc24VoltType(Cyravex.Business.SelectionTool.Model.Network.NetworkInterface ofInterface) =>
            ofInterface?.GetProperty("Dc24VoltInterfaceType") as string;
    }
}
