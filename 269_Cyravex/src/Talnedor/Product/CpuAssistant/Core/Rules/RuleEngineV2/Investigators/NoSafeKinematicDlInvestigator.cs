/*
 * Emits one error for every CpuHasSafeKinematicsAccessoryMissingResult on a motion control device.
 * It reads no other results, so whatever produced that result decides entirely whether the message
 * appears.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators
{
  internal class NoSafeKinematicDlInvestigator: IInvestigator
  {
    public const string NoSafeKinematicDlId = "SafeKinematics.NoSafeKinematicDl";
    
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
      var motionControlEnabledResults = results.Of<CpuHasSafeKinematicsAccessoryMissingResult>().In<IMotionControlDevice>();

      foreach (var hasCpu4DMotionControlResult in motionControlEnabledResults)
      {
        // Nothing is deduplicated, so two such results for one device give two messages, each
        // attached to its result's associated object.
        yield return new Message(NoSafeKinematicDlId, NoSafeKinematicDlId, hasCpu4DMotionControlResult.AssociatedObject, MessageType.Error, null, null, true);
      }
    }

    public string OldRuleId => null;
  }
}
