using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

// ReSharper disable once CheckNamespace

namespace Shared.Converter.DomainServices.Common.Derating;

public static class LowOutputFrequencyDerating
{
    /// <summary>
    /// Derates the currents for the dimensioning of the converter in relation to the low output frequency.
    /// </summary>
    /// <param name="motorCurrents">The motor currents.</param>
    /// <param name="ratedCurrent">Rated current consumption of converter at rated line voltage and line frequency at maximum pulse frequency and linear operating temperature.</param>
    /// <param name="lowOutputFrequencyData">The low output frequency derating data.</param>
    /// <param name="pulseFrequency">The pulse frequency.</param>
    /// <param name="isSynchronousMotor">True if synchronous.</param>
    /// <returns>The current values of the current derating and the derating reason for low output frequency.</returns>
    public static (List<double> ConverterCurrentsDueToCosPhi, DeratingReason deratingReason) GetLowOutputFrequencyDerating(MotorCurrentsForConverterDimensioning motorCurrents,
                                                                                                                           double? ratedCurrent,
                                                                                                                           IReadOnlyList<LowOutputFrequencyDeratingData> lowOutputFrequencyData,
                                                                                                                           int? pulseFrequency,
                                                                                                                           bool isSynchronousMotor)
    {
        // If no current values are available, return an empty list.

        if (!(motorCurrents?.CurrentCourse?.OutputFrequency?.Count > 0))
        {
            // Without output frequency samples nothing is derated.
            return (new List<double>(), DeratingReason.None);
        }

        List<double> derateFactorCurrentCourse = [];

        DeratingReason deratingReason = DeratingReason.None;

        // Calculate the proportion of cases with a low output frequency as a percentage.

        int lowOutputFrequencyCount = motorCurrents.CurrentCourse.OutputFrequency.Count(x => Compare.Double.IsLowerOrEqual(x, 10));

        // Share of samples at or below 10 Hz, e.g. 3 of 12 samples gives 25 %.
        double lowOutputFrequencyPercentage = ((double)lowOutputFrequencyCount / (double)motorCurrents.CurrentCourse.OutputFrequency!.Count) * 100;

        // Calculate the high overload time by summing the sieving times for every current value which is higher than the ratedCurrent.

        double countHighCurrent = motorCurrents.CurrentCourse.CurrentValues.Count(x => Compare.Double.IsGreater(x, ratedCurrent ?? 0));

        // Overload time is the count of samples above rated current times the sample step, e.g. 4
        // samples at DeltaT 0.5 give 2. A missing rated current counts every positive current as
        // overload; a missing DeltaT gives 0.
        double highOverloadTime = countHighCurrent * (motorCurrents.CurrentCourse.DeltaT ?? 0);

        // Get the derating data whose occurrence percentage is exceeded and order them by descending occurrence percentage.

        List<LowOutputFrequencyDeratingData> lowOutputFrequencyDeratingDatas = [.. lowOutputFrequencyData.Where(x => Compare.Double.IsGreater(lowOutputFrequencyPercentage, x.OccurrencePercentageGreaterThan)).OrderByDescending(x => x.OccurrencePercentageGreaterThan)];

        for (int i = 0; i < motorCurrents.CurrentCourse.CurrentValues.Count; i++)
        {
            double derateFactorCurrentValue = 1;

            // With no derating data whose threshold is exceeded, every factor stays 1 and the
            // currents pass through unchanged.
            if (lowOutputFrequencyDeratingDatas.Count > 0)
            {
                bool isOverload = Compare.Double.IsGreater(motorCurrents.CurrentCourse.CurrentValues[i], ratedCurrent ?? 0);

                CurveData2D actualDeratingCurveData = GetActualDeratingCurveData(lowOutputFrequencyDeratingDatas, isOverload, highOverloadTime, pulseFrequency, isSynchronousMotor);

                // A new curve is built per sample because overload state, and with it the chosen
                // curve, can change from sample to sample.
                Curve2D curve2D = new(actualDeratingCurveData, 1, 1);

                curve2D.TryGetYFromX(motorCurrents.CurrentCourse.OutputFrequency[i], motorCurrents.CurrentCourse.OutputFrequency[i], out derateFactorCurrentValue);

                // The reason is set once any single point is derated and is never reset for later
                // points.
                if (Compare.Double.IsLower(derateFactorCurrentValue, 1))
                {
                    deratingReason = DeratingReason.OutputFrequency;
                }

                // A factor of exactly 0 is replaced by 1 so the division below cannot produce
                // infinity; such a point keeps its current undivided.
                if (Compare.Double.IsEqual(derateFactorCurrentValue, 0))
                {
                    derateFactorCurrentValue = 1;
                }
            }

            // Dividing by a factor below 1 raises the current the converter is sized for, e.g. 80
            // A with factor 0.8 gives 100 A.
            derateFactorCurrentCourse.Add(motorCurrents.CurrentCourse.CurrentValues[i] / derateFactorCurrentValue);
        }

        return (derateFactorCurrentCourse, deratingReason);
    }

    public static CurveData2D? GetActualDeratingCurveData(IReadOnlyList<LowOutputFrequencyDeratingData>? lowOutputFrequencyDeratingData,
                                                          bool isOverload, double highOverloadTime,
                                                          int? pulseFrequency,
                                                          bool isSynchronousMotor)
    {
        // Entries with no motor type apply to both synchronous and other motors.
        lowOutputFrequencyDeratingData = lowOutputFrequencyDeratingData?.Where(x => x.IsSynchronousMotor == isSynchronousMotor || x.IsSynchronousMotor == null).ToList();

        LowOutputFrequencyDeratingData? lowOutputFrequencyData;

        if (isOverload)
        {
            lowOutputFrequencyData = lowOutputFrequencyDeratingData!.FirstOrDefault(x =>
            {
                if (x.IsOverload)
                {
                    // An overload entry applies when the summed overload time lies in
                    // [OverloadDurationFrom, OverloadDurationTo); a missing upper bound means no
                    // limit. The first matching entry in list order wins, so the caller's
                    // descending occurrence order decides ties.
                    return Compare.Double.IsGreaterOrEqual(highOverloadTime, x.OverloadDurationFrom!.Value) && Compare.Double.IsLower(highOverloadTime, x.OverloadDurationTo ?? int.MaxValue);
                }

                return false;
            });
        }
        else
        {
            lowOutputFrequencyData = lowOutputFrequencyDeratingData?.FirstOrDefault(x => x.IsOverload == false);
        }

        if (lowOutputFrequencyData is null)
        {
            return null;
        }

        // Pulse frequency picks the curve, falling back to the 2500 Hz curve when a finer one is
        // absent. Up to 1250 Hz tries 1250, then 2000, then 2500; up to 2000 Hz tries 2000, then
        // 2500; exactly 4000 Hz and above 4000 Hz use their own curves. Any other value, including
        // null and values between 2000 and 4000 except 4000, uses 2500 Hz.
        return pulseFrequency switch
        {
            var x when x <= 1250 => lowOutputFrequencyData.DeratingFrequencyFactor1250Hz ?? lowOutputFrequencyData.DeratingFrequencyFactor2000Hz ?? lowOutputFrequencyData.DeratingFrequencyFactor2500Hz,
            <= 2000 => lowOutputFrequencyData.DeratingFrequencyFactor2000Hz ?? lowOutputFrequencyData.DeratingFrequencyFactor2500Hz,
            4000 => lowOutputFrequencyData.DeratingFrequencyFactor4000Hz ?? lowOutputFrequencyData.DeratingFrequencyFactor2500Hz,
            > 4000 => lowOutputFrequencyData.DeratingFrequencyFactor4000HzPlus ?? lowOutputFrequencyData.DeratingFrequencyFactor2500Hz,
            _ => lowOutputFrequencyData.DeratingFrequencyFactor2500Hz
        };
    }
}
