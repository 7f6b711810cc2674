/*
 * Raises an error for each motion control device whose motion interpreter count is greater than
 * its kinematics count. Three result sets are read, each limited to IMotionControlDevice. The loop
 * walks the motion-control-enabled results. For each one it takes the first interpreter result and
 * the first kinematics result whose Device equals that result's device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.ValueObjects;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators
{
  internal class HasMoreMotionInterpretersThanKinematicsInvestigator: IInvestigator
  {
    private const string Id = "MotionInterpreter.HasMoreMotionInterpretersThanKinematics";
    private const string TextId = "MotionInterpreter.HasMoreMotionInterpretersThanKinematics";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
      var kinematicsEnabledResults = results.Of<ExtendedMotionControlEnabledResult>().In<IMotionControlDevice>();
      var motionInterpretersResults = results.Of<HasMotionInterpretersResult>().In<IMotionControlDevice>();
      var kinematicsResults = results.Of<HasKinematicsResult>().In<IMotionControlDevice>();

      foreach (var kinematicResult in kinematicsEnabledResults)
      {
        var device = kinematicResult.Device;
        var motionInterpretersResult = motionInterpretersResults.FirstOrDefault(result => result.Device.Equals(device));
        // A device with no kinematics result counts as having zero kinematics. Example: 2
        // interpreters against 1 kinematic raises the error, and 1 against 1 does not.
        var kinematicsCount = kinematicsResults.FirstOrDefault(result => result.Device.Equals(device))?.Amount ?? 0;

        // With no interpreter result for the device there is nothing to compare, so no message is
        // produced.
        if (motionInterpretersResult is null || motionInterpretersResult.Amount <= kinematicsCount)
          continue;

        // The message is attached to the enabled result's associated object and uses the device
        // type's short text as its argument.
        yield return new Message(Id, TextId, kinematicResult.AssociatedObject,
          MessageType.Error, new[] { new TextId(device.DeviceTypeId, TextTypes.Short) });
      }
    }

    public string OldRuleId => null;
  }
}
