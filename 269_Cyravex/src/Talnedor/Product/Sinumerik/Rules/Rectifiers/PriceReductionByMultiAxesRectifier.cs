/*
 * Answers the multi-axes price message. It removes the separate axes, pos axes and channel
 * software from a Sinumerik One device and adds the multi-axes software in their place.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Rectifiers;

internal class PriceReductionByMultiAxesRectifier : IRectifier
{
    public string MessageId => Investigators.PriceReductionByMultiAxesInvestigator.Id;

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        var involvedObjects = message.InvolvedObjects.ToList();

        // Indexes follow the investigator's order. A list with fewer than four entries makes the
        // indexing throw.
        var compatibleAxesMlfb = involvedObjects[0] as string;
        var compatiblePosAxesMlfb = involvedObjects[1] as string;
        var compatibleChannelMlfb = involvedObjects[2] as string;
        var compatibleMultiAxesMlfb = involvedObjects[3] as string;

        // A direct cast, so a message whose associated object is not an ISinumerikOneDevice throws
        // here rather than being skipped.
        var device = (ISinumerikOneDevice)message.AssociatedObject;

        // Each Mlfb is removed in its own call as a single-element collection, and all removals
        // happen before the addition.
        device.RemoveSoftwareAccessory([compatibleAxesMlfb]);
        device.RemoveSoftwareAccessory([compatiblePosAxesMlfb]);
        device.RemoveSoftwareAccessory([compatibleChannelMlfb]);

        device.AddSoftwareAccessory(compatibleMultiAxesMlfb);

        return true;
    }
}
