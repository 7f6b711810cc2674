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
    /// This helper class provides methods to work with E-Starters within a device.
    /// </summary>
    public class EStarterHelper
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
        /// Initializes a new instance of the <see cref="EStarterHelper"/> class.
        /// </summary>
        /// <param name="solutionGraph">The model <see cref="ISolutionGraph"/>.</param>
        /// <param name="productService">The <see cref="IProductService"/> to use.</param>
        public EStarterHelper(ISolutionGraph solutionGraph, IProductService productService)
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
            // A new list is built on every call, but the LoadGroupAccessory objects in it are the
            // ones GetLoadGroups returned, and they are changed in place.
            var motorstarterLoadGroups = new List<LoadGroupAccessory>();

            foreach (var loadGroupAccessory in GetLoadGroups(device))
            {
                // Load groups without an E-Starter are left out of the result and are never
                // reordered.
                if (!HasEStarterModule(loadGroupAccessory.Modules))
                    continue;

                // Sorting by rack position mutates the shared load group, so later readers of
                // Modules also see slot order. A module with no incoming slot throws here.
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
            // Only the two ET200 SP types have load groups, and any other device type yields an
            // empty sequence.
            switch (device.DeviceTypeId)
            {
                case "ET200_SP_HA":
                    // The HA service is instance based, while the plain SP service is static, so
                    // the two are called differently.
                    var calculationServiceEt200SpHa = new CalculationServiceEt200SpHa(_productService);
                    return calculationServiceEt200SpHa.GetLoadGroups(device, _solutionGraph);
                case "ET200_SP":
                    return CalculationServiceEt200Sp.GetLoadGroups(device, _solutionGraph, _productService);
                default:
                    return Enumerable.Empty<LoadGroupAccessory>();
            }
        }

        /// <summary>
        /// Gets all E-Starters.
        /// </summary>
        /// <param name="device">Device to work with</param>
        /// <returns>all E-Starters</returns>
        public IEnumerable<Module> GetMotorstarters(Device device)
        {
            // Only modules that are plugged into racks are considered, not every article of the
            // device.
            var modulesOfDevice = device.GetArticlesPluggedInRacks<Module>(_solutionGraph);

            return modulesOfDevice.Where(IsEStarter);
        }

        /// <summary>
        /// Gets the slot at the motorstarter load group.
        /// </summary>
        /// <param name="deviceGraph">the model device</param>
        /// <param name="motorstarterLoadGroup">motorstarter load groups</param>
        /// <returns>the slot at the motorstarter load group</returns>
        public Slot GetMotorStarterPredecessorSlot(ISolutionGraph deviceGraph, LoadGroupAccessory motorstarterLoadGroup)
        {
            // The predecessor is looked up from the first module in the "EStarter" group, the
            // group that selected the load group. The result is null when the load
            // group holds no such module.
            var motorstarter = motorstarterLoadGroup.Modules.FirstOrDefault(IsEStarter);

            if (null == motorstarter)
                return null;

            var motorstarterSlot = motorstarter.GetSlotIncoming(deviceGraph);

            if (null == motorstarterSlot)
                return null;

            // Returns the slot in front of the starter, where a cover or correction module would
            // go. The result is null at the start of the rack.
            return GetSlotForCorrection(deviceGraph, motorstarterSlot);
        }

        private static Slot GetSlotForCorrection(ISolutionGraph deviceGraph, Slot moduleSlot)
        {
            return deviceGraph.GetPredecessorSlot(moduleSlot);
        }

        /// <summary>
        /// Checks if a given module is an E-Starter
        /// </summary>
        /// <returns>if the module is an E-Starter</returns>
        public bool IsEStarter(Module module)
        {
            // Null modules are passed on as a null Mlfb, so the result for null depends on the
            // product service.
            return _productService.IsMemberOfArticleGroup(module?.Mlfb, "EStarter");
        }

        /// <summary>
        /// Checks if a load group has an E-Starter
        /// </summary>
        /// <param name="modules">modules in the device</param>
        /// <returns>if the load group has an E-Starter</returns>
        private bool HasEStarterModule(IEnumerable<Module> modules)
        {
            return modules.Any(IsEStarter);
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
