/*
 * Single entry point that turns IEC dimensioning arguments into dimensioning results.
 */
namespace Siemens.Dalrilin.CableDimensioning.Calculation;

public interface ICableDimensioningController
{
  CableDimensioningResults Calculate(CableDimensioningArgsIec args);
}
