/*
 * Internal interface that maps one double to a nullable interpolated double.
 */
namespace Siemens.Dalrilin.CableDimensioning.Common;

interface IInterpolate
{
  double? Interpolate(double p);
}
