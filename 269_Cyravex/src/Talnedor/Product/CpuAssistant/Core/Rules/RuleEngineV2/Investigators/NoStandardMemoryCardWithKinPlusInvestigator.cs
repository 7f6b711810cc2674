/*
 * Raises an error on each device that has a kin-plus memory card plugged but no kin-plus
 * technology selected, provided a CPU is plugged and it is kinematic-more-than-4D capable. It uses
 * the same base-class lookups as NoKinPlusMemoryCardWithoutKinPlusTechnologyInvestigator but walks
 * kin-plus card results instead of standard ones.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Helper;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators
{
  internal class NoStandardMemoryCardWithKinPlusInvestigator : MemoryCardPluggedInvestigatorBase, IInvestigator
  {
    public const string RemoveMemoryCardId = "S71500.RemoveKinPlusMemoryCardRule";
    
    public string OldRuleId => null;
    
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
      var deviceWithPluggedCpuResults = GetDeviceWithPluggedCpuResults(results);
      var extendedTechnologyObjectConfiguredResults = GetExtendedTechnologyObjectConfiguredResult(results).ToList();
      // Materialised once so that the per-card Any calls do not re-run the query.
      var kinPlusCapableResults = results.Of<CpuIsKinematicMoreThan4DCapableResult>().In<IMotionControlDevice>().ToList();
      var kinPlusMemoryCardPluggedResults = results.Of<KinPlusMemoryCardPluggedResult>().In<IMotionControlDevice>();

      foreach (var result in kinPlusMemoryCardPluggedResults)
      {
        var motionControlTechnologyIsSelected = extendedTechnologyObjectConfiguredResults.Any(r => r.Device.Equals(result.Device));
        var hasCpuPlugged = deviceWithPluggedCpuResults.Any(r => r.Device.Equals(result.Device));
        var hasKinPlusCapableResult = kinPlusCapableResults.Any(r => r.AssociatedObject.Equals(result.Device));
        // Only the technology check is negated. Example: a kin-plus card on a capable CPU with a
        // plugged CPU and no kin-plus technology selected raises the error, while a device without
        // a capable result raises nothing.
        if (!motionControlTechnologyIsSelected && hasCpuPlugged && hasKinPlusCapableResult)
        {
          yield return new Message(RemoveMemoryCardId, RemoveMemoryCardId, result.Device, MessageType.Error);
        }
      }
    }
  }
}
