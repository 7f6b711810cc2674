/*
 * Splits a device's modules into power segments by walking every rack, and its modules in slot
 * order, and yielding a segment whenever a new supply starts one. The running segment's supplies,
 * consumers, index and head-module group live in fields. PowerSegments is therefore a lazy
 * iterator over instance state: Reset clears it on the first MoveNext and again after the last
 * segment. One enumeration must finish before another starts on the same instance.
 */
namespace Cyravex.SelectionTool.Business.Calculation;

public class PowerSegmentAnalyzer(ISolutionGraph solutionGraph, IProductService productService)
{
    private readonly ISolutionGraph _solutionGraph = solutionGraph;
    private readonly IProductService _productService = productService;

    private int _countPowerSegments;
    private ICollection<Module> _consumers = new List<Module>();
    private ICollection<Module> _supplies = new List<Module>();
    private string _supplyingHeadModuleGroup = string.Empty;

    /// <summary>
    /// Power modules are skipped, modules before the first supply join no segment, segments don't
    /// close at rack boundaries, and supplies are also added as consumers. Without the backplane
    /// bus, slots supply A, head module H, X, supply B, Y give segment 1 {A, H; A, H, X} and
    /// segment 2 {B; B, Y}, because a head module right after a power supply joins its segment.
    /// </summary>
    public IEnumerable<PowerSegment> PowerSegments(Device currentDevice, string supplyingHeadModuleArticleGroup, bool isActiveBackplaneBusEnabled)
    {
        Reset();

        _supplyingHeadModuleGroup = supplyingHeadModuleArticleGroup;

        foreach (var rack in Racks(inDevice: currentDevice))
            foreach (var module in ModulesOrderedBySlotPosition(onRack: rack))
            {
                if (IsPowerModule(module))
                    continue;

                if (IsSupply(module))
                {
                    // With the active backplane bus, only a supplying head module closes the
                    // running segment, and power supplies join it.
                    if (!isActiveBackplaneBusEnabled)
                    {
                        if (OpensNewPowerSegment(module: module))
                            yield return FinalizeSegment();
                    }

                    else if (HasSegmentInProgress() && IsSupplyingHeadModule(module))
                        yield return FinalizeSegment();

                    AddSupplyToSegment(module: module);
                }

                if (HasSegmentInProgress())
                    AddConsumerToSegment(module: module);
            }

        // Once all modules have been inspected, finalize the
        // last power segment if it still has some modules
        if (HasSegmentInProgress())
            yield return FinalizeSegment();

        Reset();
    }

    private void Reset()
    {
        _countPowerSegments = 0;
        _consumers = new List<Module>();
        _supplies = new List<Module>();
        _supplyingHeadModuleGroup = string.Empty;
    }

    private IEnumerable<Rack> Racks(Device inDevice)
    {
        return inDevice.GetArticlesUnplugged<Rack>(_solutionGraph);
    }

    private IEnumerable<Module> ModulesOrderedBySlotPosition(Rack onRack)
    {
        return onRack.GetPluggedModules(_solutionGraph).OrderBy(mod => mod.GetSlotIncoming(_solutionGraph).SlotPositionInRack);
    }

    private bool IsSupply(IArticle module)
    {
        return IsPowerSupply(module) || IsSupplyingHeadModule(module);
    }

    private bool IsPowerSupply(IArticle module)
    {
        return _productService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");
    }

    /// <summary>
    /// An empty head-module group, as after Reset, matches nothing.
    /// </summary>
    private bool IsSupplyingHeadModule(IArticle module)
    {
        return !string.IsNullOrEmpty(_supplyingHeadModuleGroup)
            && _productService.IsMemberOfArticleGroup(module.Mlfb, _supplyingHeadModuleGroup);
    }

    private bool IsPowerModule(IArticle module)
    {
        return _productService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");
    }

    /// <summary>
    /// True when a segment is running and the module is a power supply, or a head module not
    /// directly preceded by a power supply.
    /// </summary>
    private bool OpensNewPowerSegment(Article module)
    {
        return HasSegmentInProgress()
               && (IsPowerSupply(module: module) || !IsAfterPowerSupply(module: module));
    }

    private bool HasSegmentInProgress()
    {
        return _supplies.Any();
    }

    private void AddConsumerToSegment(Module module)
    {
        _consumers.Add(module);
    }

    private void AddSupplyToSegment(Module module)
    {
        _supplies.Add(module);
    }

    private bool IsAfterPowerSupply(Article module)
    {
        Module? previous = PreviousArticleOnRack(ofModule: module);
        return previous is not null && IsPowerSupply(module: previous);
    }

    /// <summary>
    /// Null when the module's slot has no predecessor slot.
    /// </summary>
    private Module? PreviousArticleOnRack(Article ofModule)
    {
        var inPreviousSlot = ofModule.GetSlotIncoming(_solutionGraph).GetPredecessorSlot(_solutionGraph);
        return inPreviousSlot?.PluggedModule(_solutionGraph);
    }

    /// <summary>
    /// Indices start at 1; the lists go to the segment and are replaced with fresh ones, so later
    /// additions never reach a yielded segment.
    /// </summary>
    private PowerSegment FinalizeSegment()
    {
        _countPowerSegments += 1;

        var segment = new PowerSegment
        {
            Index = _countPowerSegments,
            Supplies = _supplies,
            Consumers = _consumers,
        };

        _supplies = [];
        _consumers = [];

        return segment;
    }
}
