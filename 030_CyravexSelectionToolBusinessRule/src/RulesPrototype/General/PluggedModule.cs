/*
 * Extends the module wrapper with slot data read from the solution graph for a module plugged into
 * a rack. Construction and equality are inherited unchanged. Each slot property queries the graph
 * on every access, so it reflects the current plugging.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

public class PluggedModule : Module, IPluggedModule
{
    private const string ExceptionMessage = "Module is not plugged";

    public PluggedModule(Model.Module module, IProductService productService, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter, IDeviceModifier deviceModifier) : base(module, productService, solutionGraph, solutionAdapter, deviceModifier)
    {
    }

    public PluggedModule(Model.Article article, IProductService productService, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter, IDeviceModifier deviceModifier) : base(article, productService, solutionGraph, solutionAdapter, deviceModifier)
    {
    }

    public PluggedModule(Rack switchModule, IProductService productService, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter, IDeviceModifier deviceModifier) : base(switchModule, productService, solutionGraph, solutionAdapter, deviceModifier)
    {
    }
    
    /// <summary>
    /// Throws GraphException when the graph has no slot for the article, whereas SlotName returns
    /// null in that case.
    /// </summary>
    public int SlotPositionInRack => SolutionGraph.GetSlot(WrappedModule)?.SlotPositionInRack ?? throw new GraphException(ExceptionMessage);
    public string? SlotName => SolutionGraph.GetSlot(WrappedModule)?.Name;

    /// <summary>
    /// A module can be linked to several slots, and this returns the highest position among them;
    /// for example, slots at positions 3 and 4 give 4.
    /// </summary>
    public int LastSlotPositionInRackUsedByModule => WrappedModule.GetSlotsIncoming(SolutionGraph).MaxBy(s => s.SlotPositionInRack).SlotPositionInRack;
    
    /// <summary>
    /// Delegates to Module.Equals, so the exact-type check made there still applies.
    /// </summary>
    public bool Equals(IPluggedModule? other)
    {
        return base.Equals(other);
    }
}
