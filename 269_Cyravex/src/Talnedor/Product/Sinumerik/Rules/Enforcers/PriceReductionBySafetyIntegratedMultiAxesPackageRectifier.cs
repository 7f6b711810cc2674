/*
 * Answers the safety integrated multi-axes package price message. It swaps the device's
 * single-axes software for the matching multi-axes software.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Enforcers;

public class PriceReductionBySafetyIntegratedMultiAxesPackageRectifier : IRectifier
{
    public string MessageId => Investigators.PriceReductionBySafetyIntegratedMultiAxesPackageInvestigator.Id;

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        // Order comes from the package investigator: index 0 is the software to remove and index 1
        // is the multi-axes software to add.
        var involvedObjects = message.InvolvedObjects.ToList();

        var compatibleAxesMlfb = involvedObjects[0] as string;
        var compatibleMultiAxesMlfb = involvedObjects[1] as string;
        var device = message.AssociatedObject as ISinumerikOneDevice;
        // If the associated object is not an ISinumerikOneDevice, nothing changes, yet the method
        // still reports success.
        device?.RemoveSoftwareAccessory([compatibleAxesMlfb]);
        device?.AddSoftwareAccessory(compatibleMultiAxesMlfb);
        return true;
    }
}
