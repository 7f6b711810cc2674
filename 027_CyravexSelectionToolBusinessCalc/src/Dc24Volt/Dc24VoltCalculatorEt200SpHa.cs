/*
 * Calculates 24 V DC currents for rack-based devices. 1L current comes from the article's own
 * product data. 2L current is summed over a segment of plugged modules, leaving out Ex modules. An
 * article can have a 2L infeed only if the base check passes and it has a terminal block or base
 * unit with an infeed. Many members delegate to helpers in Dc24VoltCalculatorBase, which share the
 * ProductService given at construction.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Shared;
using Shared_ValueWithUnitExtensions = Cyravex.Shared.Units.ValueWithUnitExtensions; // workaround for VS code

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorEt200SpHa : Dc24VoltCalculatorBase
{
    public Dc24VoltCalculatorEt200SpHa(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    /// <summary>
    /// Article groups whose modules are counted on the infeed side.
    /// </summary>
    protected override IEnumerable<string> InfeedInclusion
    {
        get
        {
            yield return "ElectronicModule";
            yield return "MotorStarter";
        }
    }

    public override bool SupportsDetailedCalculation(Device device)
    {
        return true;
    }

    public override bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
    {
        if (!base.CanHaveInfeed2L(solutionGraph, article))
            return false;

        return HasTerminalBlockWithInfeed(solutionGraph, article) || HasBaseUnitWithInfeed(solutionGraph, article);
    }

    /// <summary>
    /// ToList runs the whole base query on first enumeration, before any element is yielded.
    /// </summary>
    public override IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
        var elementsWithMandatoryInfeed = base.GetArticlesWithMandatorySeparateInfeed(solutionGraph, device).ToList();

        foreach (var element in elementsWithMandatoryInfeed)
        {
            yield return element;
        }
    }

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
    }

    /// <summary>
    /// A 1L interface yields the rack article's own 1L consumption. A 2L interface sums load
    /// current plus own consumption over the segment chosen by the HasInfeed2L predicate, after Ex
    /// modules are removed. Any other interface gives 0.
    /// </summary>
    protected override double GetCurrentConsumptionInRack(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var exModulesHelper = new ExModulesHelper(solutionGraph, ProductService);
        var articleInRack   = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);

        if (IsNetworkInterface1L(networkInterface))
            return GetCurrentConsumption1L(articleInRack);

        if (IsNetworkInterface2L(networkInterface))
        {
            var consumers = GetSegmentOfPluggedModules(solutionGraph, articleInRack, m => !HasInfeed2L(m));
            consumers = exModulesHelper.RemoveExModules(consumers.ToList());
            return consumers.Sum(m => GetLoadCurrent(solutionGraph, m) + GetCurrentConsumptionOwn(m));
        }

        return 0;
    }

    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
    }

    /// <summary>
    /// Falls back to 1.5 times the nominal value when no positive maximum is stored, e.g. 0.2 A
    /// nominal gives 0.3 A.
    /// </summary>
    public override double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        var maxCurrentConsumption = GetDoubleFromProductData(article, "CurrentConsumptionMax");
        if (maxCurrentConsumption > 0)
            return maxCurrentConsumption;

        return GetDoubleFromProductData(article, "CurrentConsumtion") * 1.5;
    }

    public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        return IsIm(article);
    }

    public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
    {
        // True when the device has a power supply, or when the article is not placed before the
        // first infeed.
        return (DeviceHasPowerSupply(solutionGraph, solutionGraph.GetDevice(article)) || !IsBeforeFirstInfeed(solutionGraph, article));
    }

    public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return IsSuppliedBy1L(solutionGraph, article);
    }

    /// <summary>
    /// Only Module articles can carry accessories here, so any other article yields null. The first
    /// accessory that Et200SpHaHelper classifies as a terminal block wins.
    /// </summary>
    private Accessory? GetTerminalBlock(ISolutionGraph solutionGraph, Article article)
    {
        if (article is not Module module)
            return null;

        return solutionGraph.GetAccessories(module)
            .FirstOrDefault(acc => Et200SpHaHelper.IsTerminalblock(ProductService, acc.Mlfb));
    }

    /// <summary>
    /// False when there is no terminal block. Otherwise it depends on the block's infeed type being
    /// "Mit".
    /// </summary>
    private bool HasTerminalBlockWithInfeed(ISolutionGraph solutionGraph, Article article)
    {
        var terminalBlock = GetTerminalBlock(solutionGraph, article);

        if (null == terminalBlock)
            return false;

        return HasInfeedType(terminalBlock, "Mit");
    }
}
