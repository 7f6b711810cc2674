/*
 * A named step checks a cross section against shared intermediate results; the logger may be
 * omitted.
 */
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Common;

public interface ICableDimensioningCalculationStep
{
  string Name { get; }
  void CheckCrossSection(CableDimIntermediateResults intermediateResults, ICableDimensioningLogger? logger = null);
}
