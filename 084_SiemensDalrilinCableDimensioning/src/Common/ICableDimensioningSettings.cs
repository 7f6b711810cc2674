/*
 * Two read-write switches that allow star-delta and outside reductions in the calculation.
 */
namespace Siemens.Dalrilin.CableDimensioning.Common;

public interface ICableDimensioningSettings
{
  bool CalculationAllowStarDeltaReduction { get; set; }
  bool CalculationAllowOutsideReduction { get; set; }
}
