namespace Cyravex.SelectionTool.Business.Rules.Base.Helper
{
    using System.Collections.Generic;
    using System.Linq;
    using Business.Calculation;
    using Business.Calculation.IoSystems;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;

    /// <summary>
    /// This helper class provides methods to work with motorstarters within a device.
    /// </summary>
    public class MotorstarterHelper
    {
        /// <summary>
        /// The model solution graph.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;

        /// <summary>
        /// The product service.
        /// </summary>
        private readonly IProductService _productService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorstarterHelper"/> class.
        /// Constructs a new instance of MotorstarterHelper.
        /// </summary>
        /// <param name="solutionGraph">The model <see cref="ISolutionGraph"/>.</param>
        /// <param name="productService">The <see cref="IProductService"/> to use.</param>
        public MotorstarterHelper(ISolutionGraph solutionGraph, IProductService productService)
        {
            _solutionGraph = solutionGraph;
            _productService = productService;
        }

        /// <summary>
        /// Gets all motorstarter load groups
        /// </summary>
        /// <param name="device">device to work with</param>
        /// <returns>motorstarter load groups</returns>
        public IReadOnlyList<LoadGroupAccessory> GetMotorstarterLoadGroup(Device device)
        {
            // The existing load group objects are collected here and reordered in place, so the
            // caller shares them with GetLoadGroups.
            var motorstarterLoadGroups = new List<LoadGroupAccessory>();

            foreach (var loadGroupAccessory in GetLoadGroups(device))
            {
                // Only groups containing at least one "MotorStarter" member are kept.
                if (!HasMotorstarterModule(loadGroupAccessory.Modules))
                    continue;

                // Modules are put in rack slot order. Any module without an incoming slot causes a
                // NullReferenceException.
                loadGroupAccessory.Modules = loadGroupAccessory.Modules.OrderBy(mod => mod.GetSlotIncoming(_solutionGraph).SlotPositionInRack).ToList();

                motorstarterLoadGroups.Add(loadGroupAccessory);
            }

            return motorstarterLoadGroups;
        }

        /// <summary>
        /// Gets all load groups
        /// </summary>
        /// <param name="device">device to work with</param>
        /// <returns>all load groups</returns>
        public IEnumerable<LoadGroupAccessory> GetLoadGroups(Device device)
        {
            // The switch covers the ET200_SP_HA and ET200_SP types only, and all other device
            // types have no load groups.
            switch (device.DeviceTypeId)
            {
                case "ET200_SP_HA":
                    var calculationServiceEt200SpHa = new CalculationServiceEt200SpHa(_productService);
                    return calculationServiceEt200SpHa.GetLoadGroups(device, _solutionGraph);
                case "ET200_SP":
                    return CalculationServiceEt200Sp.GetLoadGroups(device, _solutionGraph, _productService);
                default:
                    return Enumerable.Empty<LoadGroupAccessory>();
            }
        }

        /// <summary>
        /// Gets all motorstarters.
        /// </summary>
        /// <param name="device">Device to work with</param>
        /// <returns>all motorstarters</returns>
        public IEnumerable<Module> GetMotorstarters(Device device)
        {
            // Only modules that are plugged into racks are included, and the result is filtered
            // lazily.
            var modulesOfDevice = device.GetArticlesPluggedInRacks<Module>(_solutionGraph);

            return modulesOfDevice.Where(module => IsMotorStarter(module));
        }

        /// <summary>
        /// Gets the slot at the motorstarter load group.
        /// </summary>
        /// <param name="deviceGraph">the model device</param>
        /// <param name="motorstarterLoadGroup">motorstarter load groups</param>
        /// <returns>the slot at the motorstarter load group</returns>
        public Slot GetMotorStarterPredecessorSlot(ISolutionGraph deviceGraph, LoadGroupAccessory motorstarterLoadGroup)
        {
            // The first motor starter is taken in the load group's current module order, which is
            // slot order only after GetMotorstarterLoadGroup has sorted it.
            var motorstarter = SolutionProductHelper.GetArticlesByArticleGroup(_productService, motorstarterLoadGroup.Modules, "MotorStarter").FirstOrDefault();

            if (null == motorstarter)
                return null;

            var motorstarterSlot = motorstarter.GetSlotIncoming(deviceGraph);

            if (null == motorstarterSlot)
                return null;

            // The slot before the first starter is returned, or null if the starter sits in the
            // first position.
            return GetSlotForCorrection(deviceGraph, motorstarterSlot);
        }

        private static Slot GetSlotForCorrection(ISolutionGraph deviceGraph, Slot moduleSlot)
        {
            return deviceGraph.GetPredecessorSlot(moduleSlot);
        }

        /// <summary>
        /// Checks if a given module is a motorstarter
        /// </summary>
        /// <returns>if the module is a motorstarter</returns>
        public bool IsMotorStarter(Module module)
        {
            // A null module is passed on as a null Mlfb, and the product service decides what that
            // gives.
            return _productService.IsMemberOfArticleGroup(module?.Mlfb, "MotorStarter");
        }

        /// <summary>
        /// Checks if a load group has a motorstarter
        /// </summary>
        /// <param name="modules">modules in the device</param>
        /// <returns>if the load group has a motorstarter</returns>
        private bool HasMotorstarterModule(IEnumerable<Module> modules)
        {
            return modules.Any(IsMotorStarter);
        }

        /// <summary>
        /// Checks if module is a correction for base unit.
        /// </summary>
        /// <returns>if the module is a base unit cover</returns>
        public bool IsBaseUnitCover(Module module)
        {
            return _productService.IsMemberOfArticleGroup(module?.Mlfb, "BaseUnitCover");
        }

        /// <summary>
        /// Checks if module is a correction for terminal block.
        /// </summary>
        /// <returns>if the module is a terminal block cover</returns>
        public bool IsTerminalBlockCover(Module module)
        {
            return _productService.IsMemberOfArticleGroup(module?.Mlfb, "TerminalblockCover");
        }
    }
}
