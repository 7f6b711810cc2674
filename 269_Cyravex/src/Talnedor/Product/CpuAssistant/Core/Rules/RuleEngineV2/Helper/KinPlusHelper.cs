/*
 * Checks whether a configured technology object result names one of the types in
 * MotionControlTechnologyTypes.KinematicTechnologyTypesMoreThan4D. Because of the null-conditional
 * access, a null result is looked up as a null name.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Helper
{
  internal static class KinPlusHelper
  {
    public static bool IsKinPlusTechnologySelected(ExtendedTechnologyObjectConfiguredResult result)
    {
      return MotionControlTechnologyTypes.KinematicTechnologyTypesMoreThan4D.Contains(result?.TechnologyName);
    }
  }
}
