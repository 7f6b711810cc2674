/*
 * Raises an error for each motion interpreter result whose device has a plugged CPU and at least
 * one motion interpreter, but whose CPU is not motion-interpreter capable. Unlike the other
 * investigators here, it reads these results without limiting them to IMotionControlDevice.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.ValueObjects;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators
{
  
  internal class IsCpuMotionInterpreterCapableInvestigator: IInvestigator
  {
    private const string Id = "MotionInterpreter.IsCpuMotionInterpreterCapable";
    private const string TextId = "MotionInterpreter.IsCpuMotionInterpreterCapable";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
      var motionInterpretersResults = results.Of<HasMotionInterpretersResult>();

      foreach (var motionInterpretersResult in motionInterpretersResults)
      {
        var device = motionInterpretersResult.Device;

        // The && chain short-circuits, so the interpreter count and the capability check run only
        // for devices that report a plugged CPU.
        if (device.HasPluggedCpu() && device.NumberOfMotionInterpreters() > 0 && !device.IsMotionInterpreterCapable())
        {
          // The CPU is cast to IIdentifiable so that its Mlfb can be passed as the message's
          // short-text argument.
          yield return new Message(Id, TextId, motionInterpretersResult.AssociatedObject, MessageType.Error, 
            new[] { new TextId(((IIdentifiable)device.Cpu).Mlfb, TextTypes.Short) });
        }
      }
    }

    public string OldRuleId => null;
  }
}
