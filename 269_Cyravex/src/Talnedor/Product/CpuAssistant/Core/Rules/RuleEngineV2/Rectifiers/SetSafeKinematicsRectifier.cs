/*
 * Answers the message whose id is given below by setting the SimaticSafeKinematics device property
 * to true on the attached motion control device. Any other attached object is left alone and
 * yields false.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rectifiers;

internal class SetSafeKinematicsRectifier: IRectifier
{
    public string MessageId => "SafeKinematics.SafeKinematicDl";

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        if (message.AssociatedObject is not IMotionControlDevice device)
        {
            return false;
        }

        device.SetDeviceProperty("SimaticSafeKinematics", true);
        return true;
    }
}
