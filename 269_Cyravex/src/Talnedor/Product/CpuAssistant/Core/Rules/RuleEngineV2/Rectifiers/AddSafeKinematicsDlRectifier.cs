/*
 * Answers the message whose id is given below by adding one fixed accessory article to the CPU of
 * the motion control device the message is attached to.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rectifiers
{
    internal class AddSafeKinematicsDlRectifier : IRectifier
    {
        public string MessageId => "SafeKinematics.NoSafeKinematicDl";

        public bool Correct(IMessage message, ISolutionGraph graph)
        {
            // If the message is attached to anything other than a motion control device, nothing
            // changes and false reports that it was not corrected.
            if (message.AssociatedObject is not IMotionControlDevice device)
            {
                return false;
            }

            device?.Cpu.AddAccessory("6ES7823-0FE04-1AA0");

            return true;
        }
    }
}
