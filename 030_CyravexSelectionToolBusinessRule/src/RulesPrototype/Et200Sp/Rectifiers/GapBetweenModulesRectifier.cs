/*
 * Corrects a message by closing the gap at the slot it names. The work is delegated to
 * NoGapBetweenModulesHelper, using the injected product service.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rectifiers;

internal class GapBetweenModulesRectifier : IRectifier
{
    private readonly IProductService _productService;

    public GapBetweenModulesRectifier(IProductService productService)
    {
        this._productService = productService;
    }

    public string MessageId => "ET200SP.GapBetweenModules";

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        // Takes the first ISlot among the involved objects. First throws InvalidOperationException
        // if the message carries none.
        var slot = message.InvolvedObjects.OfType<ISlot>().First();
        var gapHelper = new NoGapBetweenModulesHelper();
        // The helper's boolean result is returned as the outcome of the correction.
        return gapHelper.CloseGap(slot.SolutionSlot, graph, _productService);
    }
}
