/*
 * Wraps a terminal-block accessory together with the module it is plugged under. Its flags are
 * fixed when the wrapper is built.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaTerminalBlock : General.Accessory, IEt200SpHaTerminalBlock
{
    private readonly IProductService _productService;

    public bool WithInfeed { get; }
    public bool IsRedundant { get; }
    public bool IsDSub { get; }
    public bool IsPseudoArticle { get; }
    public IPluggedModule Module { get; }

    public Et200SpHaTerminalBlock(Cyravex.Business.SelectionTool.Model.Accessory accessory,
        IPluggedModule module,
        IProductService productService,
        ISolutionGraph solutionGraph) : base(accessory, productService, solutionGraph)
    {
        _productService = productService;
        Module = module;

        // True only when the article property "Einspeisung" is exactly "Mit". These flags are read
        // once here and do not follow later article changes.
        WithInfeed = GetArticlePropertyValue("Einspeisung") == "Mit";
        IsDSub = productService.IsMemberOfArticleGroup(Mlfb, "DSub");
        IsPseudoArticle = productService.IsMemberOfArticleGroup(Mlfb, "PseudoArticle");
        IsRedundant = productService.IsMemberOfArticleGroup(Mlfb, "Redundant");
    }

    /// <summary>
    /// Takes the product family's terminal blocks that have infeed and returns the one with the
    /// smallest Hamming distance to this block's article number. Ties go to the first one listed.
    /// MinBy returns null when no such block exists.
    /// </summary>
    public string GetClosestTerminalBlockWithInfeedMlfb()
    {
        return GetAllTerminalBlocks()
            .Where(t => Et200SpHaHelper.IsWithInfeed(_productService, t))
            .MinBy(t => t.HammingDistance(Mlfb));
    }

    /// <summary>
    /// Returns null for a non-redundant block. Otherwise it returns the first device terminal block
    /// that qualifies as the right-hand partner, or null if there is none.
    /// </summary>
    public IEt200SpHaTerminalBlock? GetRedundantRightHalfTerminalBlock(IEt200SpHaDevice device)
    {
        if (!IsRedundant)
        {
            return null;
        }
        return device.TerminalBlocks.FirstOrDefault(IsMatchingRightNeighbor);
    }

    /// <summary>
    /// A partner sits one slot to the right and has exactly the article number stored in
    /// RightComponentsMlfb. Example: a block at slot 3 matches only blocks at slot 4.
    /// </summary>
    private bool IsMatchingRightNeighbor(IEt200SpHaTerminalBlock other)
    {
        return other.Module.SlotPositionInRack == Module.SlotPositionInRack + 1 &&
               other.Mlfb == GetArticlePropertyValue("RightComponentsMlfb");
    }

    private IEnumerable<string> GetAllTerminalBlocks()
    {
        return _productService.GetArticleGroupMembers("ET200_SP_HA", Cyravex.Business.EditionsFilterMode.Use,
            ("Terminalblock"));
    }
}
