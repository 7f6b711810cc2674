/*
 * Handles BasicScopeExceeded messages by adding base count software to the device for the limit
 * that the message names.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Rectifiers;

internal class BasicScopeExceededRectifier : IRectifier
{
    public string MessageId => Investigators.BasicScopeExceededInvestigator.Id;

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        // A missing device returns false. A non-null object that is not an ISinumerikDevice makes
        // the cast throw.
        var device = (ISinumerikDevice?)message.AssociatedObject;
        if (device is null)
        {
            return false;
        }

        // The investigator puts the ConfigurationLimits kind first, so this unboxes directly.
        var configLimit = (ConfigurationLimits)message.InvolvedObjects.First();
        return device.AddBaseCountSoftware(configLimit);
    }
}
