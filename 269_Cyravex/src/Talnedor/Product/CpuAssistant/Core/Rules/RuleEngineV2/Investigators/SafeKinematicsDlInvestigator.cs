/*
 * Emits one error for every CpuHasSafeKinematicsAccessoryResult on a motion control device. It
 * reads no other results, so whatever produced that result alone decides whether the message
 * appears.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators
{
  internal class SafeKinematicsDlInvestigator: IInvestigator
  {
    public const string SafeKinematicDlId = "SafeKinematics.SafeKinematicDl";
    
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
      var motionControlEnabledResults = results.Of<CpuHasSafeKinematicsAccessoryResult>().In<IMotionControlDevice>();

      foreach (var hasCpu4DMotionControlResult in motionControlEnabledResults)
      {
        // Each result gives its own message, attached to its associated object, with the same
        // arguments as in NoSafeKinematicDlInvestigator.
        yield return new Message(SafeKinematicDlId, SafeKinematicDlId, hasCpu4DMotionControlResult.AssociatedObject, MessageType.Error, null, null, true);
      }
    }

    public string OldRuleId => null;
  }
}
