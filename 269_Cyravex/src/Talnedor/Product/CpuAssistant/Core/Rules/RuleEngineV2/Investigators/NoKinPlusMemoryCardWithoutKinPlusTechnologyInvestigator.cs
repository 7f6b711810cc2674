/*
 * Raises an error on each device that has a standard memory card while kin-plus technology is
 * selected, a CPU is plugged and the CPU is kinematic-more-than-4D capable. The base class
 * supplies two lookups, both limited to IMotionControlDevice: CPU-plugged results, and configured
 * technology results filtered through KinPlusHelper. NoStandardMemoryCardWithKinPlusInvestigator
 * shares the base class and runs the mirror check.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Helper;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators
{
  /// <summary>
  /// Holds only static lookups. It has no state, so the derived investigators can call them in any
  /// order.
  /// </summary>
  internal abstract class MemoryCardPluggedInvestigatorBase
  {
    internal static IReadOnlyResultList<CpuPluggedResult> GetDeviceWithPluggedCpuResults(IReadOnlyResultList results)
    {
      return results.Of<CpuPluggedResult>().In<IMotionControlDevice>();
    }

    /// <summary>
    /// Keeps only the results whose technology name KinPlusHelper recognises, so the match on a
    /// device means kin-plus technology is selected for it.
    /// </summary>
    internal static IEnumerable<ExtendedTechnologyObjectConfiguredResult>
      GetExtendedTechnologyObjectConfiguredResult(IReadOnlyResultList results)
    {
      return results.Of<ExtendedTechnologyObjectConfiguredResult>().In<IMotionControlDevice>().Where(KinPlusHelper.IsKinPlusTechnologySelected);
    }
  }

  internal class NoKinPlusMemoryCardWithoutKinPlusTechnologyInvestigator : MemoryCardPluggedInvestigatorBase, IInvestigator
  {
    public const string AddMemoryCardId = "S71500.AddKinPlusMemoryCardRule";

    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
      var deviceWithPluggedCpuResults = GetDeviceWithPluggedCpuResults(results);
      // Both lists are materialised once because the loop calls Any on them for every memory card
      // result.
      var extendedTechnologyObjectConfiguredResults = GetExtendedTechnologyObjectConfiguredResult(results).ToList();
      var kinPlusCapableResults = results.Of<CpuIsKinematicMoreThan4DCapableResult>().In<IMotionControlDevice>().ToList();
      var standardMemoryCardPluggedResults = results.Of<StandardMemoryCardPluggedResult>().In<IMotionControlDevice>();

      foreach (var result in standardMemoryCardPluggedResults)
      {
        var motionControlTechnologyIsSelected = extendedTechnologyObjectConfiguredResults.Any(r => r.Device.Equals(result.Device));
        var hasCpuPlugged = deviceWithPluggedCpuResults.Any(r => r.Device.Equals(result.Device));
        // Capable results are matched through AssociatedObject, not Device as in the other two
        // lookups.
        var hasKinPlusCapableResult = kinPlusCapableResults.Any(r => r.AssociatedObject.Equals(result.Device));
        if (motionControlTechnologyIsSelected && hasCpuPlugged && hasKinPlusCapableResult)
        {
          // The error is attached to the device itself and carries no text arguments.
          yield return new Message(AddMemoryCardId, AddMemoryCardId, result.Device, MessageType.Error);
        }
      }
    }
  }
}
