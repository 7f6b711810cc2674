/*
 * Wraps a solution-graph slot for rules. It exposes the slot's position, its name, a settable Kind
 * value and the modules given at construction, and it lets a rule plug a new module into the slot
 * by article number.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice
{
    internal class Slot : ISlot
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly ISolutionAdapter _solutionAdapter;
        private readonly IProductService _productService;
        public Cyravex.Business.SelectionTool.Model.Slot SolutionSlot { get; }

        public Slot(Cyravex.Business.SelectionTool.Model.Slot slot, ISolutionGraph solutionGraph, IEnumerable<IModule> modules,
            ISolutionAdapter solutionAdapter, IProductService productService)
        {
            _solutionGraph = solutionGraph;
            _solutionAdapter = solutionAdapter;
            // The list is copied once here, so Modules does not change when AddModule later plugs
            // in a module; a fresh wrapper from Rack.Slots shows the new module.
            Modules = modules.ToList();
            SolutionSlot = slot;
            _productService = productService;
        }

        public int SlotPositionInRack => SolutionSlot.SlotPositionInRack;

        public IEnumerable<IModule> Modules { get; }

        public IModule AddModule(string mlfb)
        {
            var module = new Cyravex.Business.SelectionTool.Model.Module(mlfb);
            // The module is first marked as created by an auto rule. It is then attached to this
            // slot in the graph, and only after that does it get its network interfaces and ports
            // from the product service.
            module.SetProperty("CreatedByAutoRule", bool.TrueString);
            SolutionSlot.Add(module, _solutionGraph);
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, _solutionGraph,
                _productService);
            return _solutionAdapter.CreateModule(module);
        }

        public string? Kind
        {
            // A value that is not a string reads as null.
            get => SolutionSlot["Kind"] as string;
            set => SolutionSlot["Kind"] = value;
        }

        public string Name => SolutionSlot.Name!;
    }
}
