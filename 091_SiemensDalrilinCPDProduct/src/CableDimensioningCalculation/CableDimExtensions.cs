/*
 * Copies calculated cable dimensioning results into the form used for saving. The values before
 * the contactor are kept only for star-delta feeders.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;

internal static class CableDimExtensions
{
    /// <summary>
    /// For feeders that are not star-delta, the cross section and current-carrying capacity before
    /// the contactor become 0. All other values pass through unchanged.
    /// </summary>
    public static CableDimensioningSavingResult MapToSavingResult(this CableDimensioningResults dimensioningResult, bool isStarDelta)
    {
        return new CableDimensioningSavingResult(dimensioningResult.CrossSectionInside,
            dimensioningResult.CrossSectionOutside,
            isStarDelta ? dimensioningResult.CrossSectionInsideBeforeContactor : 0,
            dimensioningResult.IkResult,
            dimensioningResult.MaximumPossibleLength,
            dimensioningResult.CurrentCarryingCapacityInside,
            dimensioningResult.CurrentCarryingCapacityOutside,
            isStarDelta ? dimensioningResult.CurrentCarryingCapacityInsideBeforeContactor : 0,
            dimensioningResult.CurveData,
            dimensioningResult.SkipInfo, 
            dimensioningResult.RatedCurrent);
    }
}
