/*
 * Answers the add-KinPlus-card message by passing the attached device to the shared swap logic in
 * MemoryCardBaseRectifier.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rectifiers;

internal class PlugKinPlusMemoryCardRectifier : MemoryCardBaseRectifier, IRectifier
{
    public PlugKinPlusMemoryCardRectifier(IProductService productService) : base(productService)
    {
    }

    public string MessageId => "S71500.AddKinPlusMemoryCardRule";

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        var device = message.AssociatedObject as IMotionControlDevice;

        // The base class decides the direction from the current card: a standard card becomes
        // KinPlus, and a KinPlus card becomes standard.
        return SwapStandardAndKinPlusMemoryCard(device);
    }
}
