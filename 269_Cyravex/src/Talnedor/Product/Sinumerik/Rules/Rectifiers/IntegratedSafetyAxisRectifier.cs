/*
 * Handles IntegratedSafety messages by having the device add its integrated safety axis licenses.
 * It returns the device's own success flag, or false when the message has no device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Rectifiers;

internal sealed class IntegratedSafetyAxisRectifier : IRectifier
{
    public string MessageId => Investigators.IntegratedSafetyAxisInvestigator.Id;

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        var device = (ISinumerikDevice?)message.AssociatedObject;
        if (device is null)
        {
            return false;
        }
        return device.AddIntegratedSafetyAxisLicenses();
    }
}
