/*
 * Derives the continuous (RMS) and maximum current a converter must supply for a motor, together
 * with the derating reason and, in one path, the output frequency that limited the result.
 * CalculateCurrents picks one of three paths. Without usable motor currents it falls back to the
 * simple-load values. With a load cycle it takes the maximum sliding-window RMS of the current
 * course, optionally over per-sample low-output-frequency derated values. Otherwise the continuous
 * and maximum branches each build one derating curve from the entries with the highest occurrence
 * percentage, divide motor and point currents by its factors, and OR-combine their derating
 * reasons.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Interfaces.Common;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainServices.Common.CurrentCalculation
{
    /// <summary>
    /// #Communication_StateMachine_Module_Cable_to_Converter_DimensioningM1M2
    /// </summary>
    public static class ConverterCurrentCalculator
    {
        #region Constants

        /// <summary>
        /// Window length handed to the sliding-window RMS by the public CalculateContinuousCurrent
        /// overload, which takes no thermal time constant of its own; the load-cycle path uses the
        /// caller's thermalTimeConstant instead.
        /// </summary>
        private static readonly double _thermalConstant = 300.0;

        #endregion Constants

        #region Temp Fix from Interface Only
        /// <summary>
        /// #Communication_StateMachine_Module_Cable_to_Converter_DimensioningM1M2, #UI_Converter_2_side_models_CurrentDeratingData
        /// </summary>
        public static (ConverterCurrentsData converterCurrentsData, DeratingReason deratingReason, double? maxOutputFrequency) CalculateCurrents(
            MotorCurrentsForConverterDimensioning motorCurrents,
            DimensioningSpecifications dimensioningSpecifications,
            LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
            SimpleLoadCurrents simpleLoadCurrents,
            double? maximumRequiredOutputFrequency,
            double? adjustedRatedCurrent,
            double? adjustedMaxCurrent,
            SZDouble thermalTimeConstant,
            int? pulseFrequency,
            bool isSychronousMotor)
        {
            // Any of these four conditions makes the motor current figures unusable, so the result
            // is built from the simple-load currents instead.
            if (motorCurrents == null
                || motorCurrents.CurrentCalculationErrorOccurred
                || !motorCurrents.EffectiveCurrent.HasValue
                || !motorCurrents.MaxCurrent.HasValue)
            {
                // This fallback never reports a derating reason or a limiting output frequency,
                // and motorCurrents?. passes the regenerative current as null when motorCurrents
                // itself is null.
                return (CalculateCurrentsDataFromSimpleLoad(simpleLoadCurrents, adjustedRatedCurrent, adjustedMaxCurrent, motorCurrents?.MaxRegenerativeCurrent), 0, null);
            }
            // Only an explicit true selects the load-cycle path; a null specification or a null or
            // false LoadCycleAvailable goes to the frequency-curve path.
            if (dimensioningSpecifications?.LoadCycleAvailable == true)
            {
                // The load-cycle variant takes only the derating table out of
                // lowOutputFrequencyAndIgbtData plus the thermal time constant, and does not use
                // maximumRequiredOutputFrequency.
                return CalculateCurrentsFromMotorCurrents(motorCurrents, dimensioningSpecifications, lowOutputFrequencyAndIgbtData?.LowOutputFrequencyDeratingData, adjustedRatedCurrent, adjustedMaxCurrent, thermalTimeConstant, pulseFrequency, isSychronousMotor);
            }
            else
            {
                // Without a load cycle the full derating data, including base-load and overload
                // points, is used together with the maximum required output frequency; no thermal
                // time constant is needed.
                return CalculateCurrentsFromMotorCurrents(motorCurrents, dimensioningSpecifications, lowOutputFrequencyAndIgbtData, maximumRequiredOutputFrequency, adjustedRatedCurrent, adjustedMaxCurrent, pulseFrequency, isSychronousMotor);
            }
        }
        #endregion Temp Fix from Interface Only

        #region Implementation

        #region Calculate - Converter Currents

        /// <summary>
        /// #1650_Groups_Bugs_2_Side_Converter_M2 Calculate the current limits considering derating using the LF-deratings from one load cycle list

        /// #2.15_Design_converter_M2_Communication_Diagram
        /// <summary>
        /// 
        /// <paramref name="motorCurrents"/>
        /// <paramref name="adjustedRatedCurrent"/>
        /// </summary>
        private static (ConverterCurrentsData converterCurrentsData, DeratingReason deratingReason, double? maxOutputFrequency) CalculateCurrentsFromMotorCurrents(
            MotorCurrentsForConverterDimensioning motorCurrents,
            DimensioningSpecifications dimensioningSpecifications,
            IReadOnlyList<LowOutputFrequencyDeratingData> lowOutputFrequencyDeratingData,
            double? adjustedRatedCurrent,
            double? adjustedMaxCurrent,
            SZDouble thermalTimeConstant,
            int? pulseFrequency,
            bool isSynchronousMotor)
        {
            // Both requirements stay null unless a branch below fills them, so a zero adjusted
            // rated current leaves the RMS requirement null in the result.
            double? requiredRMSCurrent = null;

            double? requiredMaxCurrent = null;

            bool considerLowOutputFrequency = dimensioningSpecifications?.ConsiderLowOutputFrequency ?? false;

            // Stays 0, meaning no reason, unless the per-sample low-frequency derating below is
            // run.
            DeratingReason currentLowOutputFrequencyDeratingReason = 0;

            // Filled only when low output frequency is considered; it then replaces the raw
            // current course as input to the sliding window.
            List<double> loadValueWithLowOutputFrequencyDeratingList = [];

            if (considerLowOutputFrequency)
            {
                (loadValueWithLowOutputFrequencyDeratingList, currentLowOutputFrequencyDeratingReason) = LowOutputFrequencyDerating.GetLowOutputFrequencyDerating(motorCurrents, adjustedRatedCurrent,
                    lowOutputFrequencyDeratingData, pulseFrequency, isSynchronousMotor);
            }

            // A zero adjusted rated current means no continuous requirement; otherwise the
            // effective current is the default, replaced by the sliding-window RMS when a positive
            // time constant and a current course are both available.
            if (!Double.IsEqual(0.0, adjustedRatedCurrent))
            {
                requiredRMSCurrent = motorCurrents?.EffectiveCurrent;

                if (Double.IsGreater(thermalTimeConstant, 0.0))
                {
                    if (motorCurrents?.CurrentCourse?.CurrentValues != null)
                    {
                        // With low output frequency considered, the window runs over the derated
                        // samples from GetLowOutputFrequencyDerating instead of the raw course
                        // values.
                        requiredRMSCurrent = SlidingWindow.CalculateMaximumSlidingWindowRMS(thermalTimeConstant.Value, motorCurrents.CurrentCourse.DeltaT,
                            considerLowOutputFrequency ? loadValueWithLowOutputFrequencyDeratingList : motorCurrents.CurrentCourse.CurrentValues);

                        // If any derated sample exceeds the motor's maximum current, the largest
                        // derated sample becomes the provisional maximum requirement; e.g.
                        // MaxCurrent 100 with derated samples 90 and 120 gives 120. This can only
                        // happen inside the rated-current branch.
                        if (considerLowOutputFrequency && loadValueWithLowOutputFrequencyDeratingList.Any(x => Double.IsGreater(x, motorCurrents.MaxCurrent.Value)))
                        {
                            requiredMaxCurrent = loadValueWithLowOutputFrequencyDeratingList.Max();
                        }
                    }
                }
            }

            // When the adjusted maximum current is non-zero, the provisional maximum is combined
            // in turn with the motor's maximum and maximum regenerative currents through
            // SZMath.GetAvailableMax.
            if (!Double.IsEqual(0.0, adjustedMaxCurrent))
            {
                requiredMaxCurrent = SZMath.GetAvailableMax(requiredMaxCurrent, motorCurrents?.MaxCurrent);

                requiredMaxCurrent = SZMath.GetAvailableMax(requiredMaxCurrent, motorCurrents?.MaxRegenerativeCurrent);
            }
            // The load-cycle path never reports a limiting output frequency; only the
            // low-output-frequency reason can be set here.
            return (new ConverterCurrentsData(requiredRMSCurrent, requiredMaxCurrent, motorCurrents?.MaxRegenerativeCurrent), currentLowOutputFrequencyDeratingReason, null);
        }

        private static (ConverterCurrentsData converterCurrentsData, DeratingReason deratingReason, double? maxOutputFrequency) CalculateCurrentsFromMotorCurrents(
            MotorCurrentsForConverterDimensioning motorCurrents,
            DimensioningSpecifications dimensioningSpecifications,
            LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
            double? maximumRequiredOutputFrequency,
            double? adjustedRatedCurrent,
            double? adjustedMaxCurrent,
            int? pulseFrequency,
            bool isSynchronousMotor)
        {
            var (continuousCurrent, maxOutputFrequency, continuousOperationDerating, isContinuousCurrentSuccess) = CalculateContinuousCurrent(motorCurrents,
                dimensioningSpecifications,
                lowOutputFrequencyAndIgbtData,
                maximumRequiredOutputFrequency,
                adjustedRatedCurrent,
                pulseFrequency, isSynchronousMotor);
            var (maxCurrent, maxCurrentDerating, isMaxCurrentSuccess) = CalculateMaxCurrent(motorCurrents, dimensioningSpecifications, lowOutputFrequencyAndIgbtData, adjustedMaxCurrent,
                adjustedRatedCurrent,
                pulseFrequency, isSynchronousMotor);

            // Derating reasons are OR-combined, so the result carries OutputFrequency if either
            // branch set it; the output frequency comes only from the continuous branch, which
            // sets it when a base-load point decides the current.
            return (new ConverterCurrentsData(continuousCurrent, maxCurrent, motorCurrents?.MaxRegenerativeCurrent, isContinuousCurrentSuccess, isMaxCurrentSuccess), continuousOperationDerating | maxCurrentDerating, maxOutputFrequency);
        }

        /// <summary>
        /// #Communication_StateMachine_Module_Cable_to_Converter_DimensioningM1M2
        /// <summary>
        /// 
        /// <paramref name="simpleLoadCurrents"/>
        /// <paramref name="adjustedRatedCurrent"/>
        /// <paramref name="adjustedMaxCurrent"/>
        /// <paramref name="maxRegenerativeCurrent"/>
        /// </summary>
        private static ConverterCurrentsData CalculateCurrentsDataFromSimpleLoad(SimpleLoadCurrents simpleLoadCurrents,
                                                                                 double? adjustedRatedCurrent,
                                                                                 double? adjustedMaxCurrent,
                                                                                 double? maxRegenerativeCurrent)
        {
            // Without simple-load values only the regenerative current is reported.
            if (simpleLoadCurrents == null)
            {
                return new ConverterCurrentsData(null, null, maxRegenerativeCurrent);
            }

            double? requiredContinuousCurrent = null, requiredCurrent = null;

            // Each requirement needs a present, non-zero adjusted current; a null adjusted rated
            // current drops the continuous requirement just as zero does.
            if (adjustedRatedCurrent.HasValue && !Double.IsEqual(0d, adjustedRatedCurrent))
            {
                requiredContinuousCurrent = simpleLoadCurrents.RequiredRmsCurrent;
            }

            if (adjustedMaxCurrent.HasValue && !Double.IsEqual(0d, adjustedMaxCurrent))
            {
                // Without an explicit required maximum the continuous requirement doubles as the
                // maximum; e.g. RequiredRmsCurrent 40 and RequiredMaxCurrent null give 40 for
                // both, but if the adjusted rated current was 0 the continuous value is null and
                // so is this one.
                requiredCurrent = simpleLoadCurrents.RequiredMaxCurrent ?? requiredContinuousCurrent;
            }

            return new ConverterCurrentsData(requiredContinuousCurrent, requiredCurrent, maxRegenerativeCurrent);
        }

        #endregion

        #region Calculate - Input Current

        /// <summary>
        /// #Derating_CurrentDerating_Derating_Derd_DerdReasons, #Communication_StateMachine_Module_Cable_to_Converter_DimensioningM1M2
        /// <summary>
        /// 
        /// <paramref name="motorCurrents"/>
        /// <paramref name="adjustedRatedCurrent"/>
        /// </summary>
        public static double? CalculateContinuousCurrent(MotorCurrentsForConverterDimensioning motorCurrents, double? adjustedRatedCurrent)
        {
            // Unusable motor currents or a zero adjusted rated current yield no continuous
            // requirement at all.
            if (!IsMotorCurrentsValidForCalculation(motorCurrents, adjustedRatedCurrent))
            {
                return null;
            }

            if (Double.IsGreater(_thermalConstant, 0.0))
            {
                if (motorCurrents.CurrentCourse?.CurrentValues != null)
                {
                    // The sliding-window RMS over the course, using _thermalConstant as window
                    // length, is returned in place of the precomputed effective current.
                    return SlidingWindow.CalculateMaximumSlidingWindowRMS(_thermalConstant, motorCurrents.CurrentCourse.DeltaT, motorCurrents.CurrentCourse.CurrentValues);
                }
            }
            // Without a current course the precomputed effective current is the requirement.
            return motorCurrents?.EffectiveCurrent;
        }

        /// <summary>
        /// Applies the same usability checks as CalculateCurrents, plus a non-zero adjusted rated
        /// current.
        /// </summary>
        private static bool IsMotorCurrentsValidForCalculation(MotorCurrentsForConverterDimensioning motorCurrents, double? adjustedRatedCurrent)
        {
            return motorCurrents != null && !motorCurrents.CurrentCalculationErrorOccurred
                   && motorCurrents.EffectiveCurrent.HasValue
                   && motorCurrents.MaxCurrent.HasValue
                   && !Double.IsEqual(0.0, adjustedRatedCurrent);
        }

        private static (double? requiredContinuousMaxCurrent, double? maxOutputFrequency, DeratingReason deratingReason, bool success) CalculateContinuousCurrent(MotorCurrentsForConverterDimensioning motorCurrents,
                                                                                                                                                                   DimensioningSpecifications dimensioningSpecifications,
                                                                                                                                                                   LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
                                                                                                                                                                   double? maximumRequiredOutputFrequency,
                                                                                                                                                                   double? adjustedRatedCurrent,
                                                                                                                                                                   int? pulseFrequency,
                                                                                                                                                                   bool isSynchronousMotor)
        {
            // A zero adjusted rated current leaves no motor-derived requirement, though base-load
            // points below can still produce one.
            double? requiredRmsCurrent = Double.IsEqual(0.0, adjustedRatedCurrent) ? null : motorCurrents?.EffectiveCurrent;
            // The derating path also needs the required output frequency. A missing
            // lowOutputFrequencyAndIgbtData also leaves the current underated.
            if (dimensioningSpecifications == null
                || !dimensioningSpecifications.ConsiderLowOutputFrequencyForNotLoadCycle
                || !maximumRequiredOutputFrequency.HasValue
                || lowOutputFrequencyAndIgbtData == null
                || lowOutputFrequencyAndIgbtData.LowOutputFrequencyDeratingData?.Count == 0)
            {
                // No derating applies here: the effective current is returned as a success with no
                // reason and no limiting frequency.
                return (requiredRmsCurrent, null, 0, true);
            }

            // The curve maps output frequency (X) to a derating factor (Y); frequencies above its
            // largest X are never looked up anywhere in this class.
            var outputFrequencyCurve = GetLowOutputFrequencyDeratingCurveWithoutLoadCycle(motorCurrents, lowOutputFrequencyAndIgbtData, adjustedRatedCurrent, pulseFrequency, isSynchronousMotor);

            // - #1.6.26.2_Base_Load_Output_Frequency
            double deratingFactor = 1;
            // Above the curve's range the factor stays 1, so the effective current passes through
            // unchanged.
            if (!Double.IsGreater(maximumRequiredOutputFrequency.Value, outputFrequencyCurve.GetMaxX()))
            {
                // - #1.6.26.3_Continuous_Max_Output_Frequency
                outputFrequencyCurve.TryGetYFromX(maximumRequiredOutputFrequency.Value, maximumRequiredOutputFrequency.Value, out deratingFactor);
                // A factor of 0 means the required frequency cannot be supported, so the
                // continuous branch fails with OutputFrequency as reason.
                if (Double.IsEqual(deratingFactor, 0))
                {
                    return (null, null, DeratingReason.OutputFrequency, false);
                }
            }

            bool isDeratingReasonRelevant = false;
            if (!Double.IsEqual(deratingFactor, 1) && !Double.IsEqual(deratingFactor, 0))
            {
                // Dividing by the factor scales the requirement up; e.g. 50 A at a factor of 0.8
                // becomes 62.5 A and flags the reason.
                requiredRmsCurrent = requiredRmsCurrent / deratingFactor;
                isDeratingReasonRelevant = true;
            }
            // Base-load points are evaluated independently against the same curve; the larger of
            // the two requirements is kept below.
            var calculatedContinuousCurrentFromBaseLoadPointsData = CalculateContinuousCurrentFromBaseLoadPoints(lowOutputFrequencyAndIgbtData.BaseLoadPoints, outputFrequencyCurve);

            // A missing requirement counts as 0 here; only a strictly larger base-load result
            // replaces the motor-derived one and brings its own frequency and reason.
            if (Double.IsGreater(calculatedContinuousCurrentFromBaseLoadPointsData.continuousCurrent.GetValueOrDefault(), requiredRmsCurrent.GetValueOrDefault()))
            {
                return (calculatedContinuousCurrentFromBaseLoadPointsData.continuousCurrent, calculatedContinuousCurrentFromBaseLoadPointsData.maxOutputFrequency, calculatedContinuousCurrentFromBaseLoadPointsData.isDeratingReasonRelevant ? DeratingReason.OutputFrequency : 0, true);
            }
            // When the motor-derived value is kept, no limiting frequency is reported.
            return (requiredRmsCurrent, null, isDeratingReasonRelevant ? DeratingReason.OutputFrequency : 0, true);
        }

        private static Curve2D GetLowOutputFrequencyDeratingCurveWithoutLoadCycle(MotorCurrentsForConverterDimensioning motorCurrents,
                                                                                  LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
                                                                                  double? adjustedRatedCurrent,
                                                                                  int? pulseFrequency,
                                                                                  bool isSyncronousMotor)
        {
            // The overload form of the curve is chosen when the motor's peak exceeds the adjusted
            // rated current, with a null rated current counting as 0; MaxCurrent must have a
            // value, which CalculateCurrents checks before reaching here.
            bool considerOverload = Double.IsGreater(motorCurrents.MaxCurrent.Value, adjustedRatedCurrent.GetValueOrDefault());
            // Only the derating entries sharing the highest OccurrencePercentageGreaterThan feed
            // the curve; e.g. entries at 10, 50 and 50 keep both 50 entries. Without a data list
            // the maximum defaults to 0.
            double maxOccurencePercentage = lowOutputFrequencyAndIgbtData.LowOutputFrequencyDeratingData?.Max(x => x.OccurrencePercentageGreaterThan) ?? 0.0;
            return new Curve2D(LowOutputFrequencyDerating.GetActualDeratingCurveData(
                lowOutputFrequencyAndIgbtData.LowOutputFrequencyDeratingData?.Where(x => Double.IsEqual(x.OccurrencePercentageGreaterThan, maxOccurencePercentage)).ToList(),
                considerOverload, 0, pulseFrequency, isSyncronousMotor));
        }

        private static (double? continuousCurrent, double? maxOutputFrequency, bool isDeratingReasonRelevant) CalculateContinuousCurrentFromBaseLoadPoints(IList<(double load, double frequency)> baseLoadPoints,
                                                                                                                                                            Curve2D actualDeratingCurveData)
        {
            // No base-load points means no base-load requirement and no limiting frequency.
            if (baseLoadPoints == null || baseLoadPoints.Count == 0)
            {
                return (null, null, false);
            }

            // The first point's raw load and frequency seed the result, so even a point outside
            // the curve range sets a floor; each in-range point, the first included, may then
            // replace it with its derated current.
            double requiredRmsCurrent = baseLoadPoints.FirstOrDefault().load;
            bool isDeratingReasonRelevant = false;
            double? frequencyValue = baseLoadPoints.FirstOrDefault().frequency;

            foreach ((double load, double frequency) in baseLoadPoints)
            {
                if (!Double.IsGreater(frequency, actualDeratingCurveData.GetMaxX()))
                {
                    actualDeratingCurveData.TryGetYFromX(frequency, frequency, out double derating);
                    // A zero derating yields 0 instead of dividing, so such a point never raises a
                    // result seeded from a non-negative load.
                    double calculatedCurrent = Double.IsEqual(derating, 0.0) ? 0.0 : load / derating;

                    // Only strictly larger values update; e.g. points (40, 5) and (45, 20) with
                    // factors 0.8 and 1.0 give 50 at frequency 5, which 45 does not beat, so the
                    // result is (50, 5, true).
                    if (Double.IsGreater(calculatedCurrent, requiredRmsCurrent))
                    {
                        requiredRmsCurrent = calculatedCurrent;
                        frequencyValue = frequency;
                        // The flag follows whichever point currently sets the maximum, so it ends
                        // as that point's own relevance.
                        isDeratingReasonRelevant = !Double.IsEqual(derating, 1.0);
                    }
                }
            }

            return (requiredRmsCurrent, frequencyValue, isDeratingReasonRelevant);
        }

        #endregion

        #region Calculate - Max Available Current

        /// <summary>
        /// #Derating_CurrentDerating_Derating_CRD_CrdReasons, #Communication_StateMachine_Module_Cable_to_Converter_DimensioningM1M2
        /// <summary>
        /// 
        /// <paramref name="motorCurrents"/>
        /// <paramref name="dimensioningSpecifications"/>
        /// <paramref name="lowOutputFrequencyAndIgbtData"/>
        /// <paramref name="adjustedMaxCurrent"/>
        /// <paramref name="adjustedRatedCurrent"/>
        /// </summary>
        private static (double? requiredMaxCurrent, DeratingReason maxCurrentDerating, bool success) CalculateMaxCurrent(MotorCurrentsForConverterDimensioning motorCurrents,
                                                                                                                    DimensioningSpecifications dimensioningSpecifications,
                                                                                                                    LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
                                                                                                                    double? adjustedMaxCurrent,
                                                                                                                    double? adjustedRatedCurrent,
                                                                                                                    int? pulseFrequency,
                                                                                                                    bool isSynchronousMotor)
        {
            double? derivedMaxCurrent = null;
            // Unless the adjusted maximum current is zero, the motor's maximum and maximum
            // regenerative currents are combined into the baseline peak requirement.
            if (!Double.IsEqual(0.0, adjustedMaxCurrent))
            {
                derivedMaxCurrent = SZMath.GetAvailableMax(motorCurrents?.MaxCurrent, motorCurrents?.MaxRegenerativeCurrent);
            }

            // Unlike the continuous branch this guard does not need a maximum required output
            // frequency, since the overload points carry their own frequencies.
            if (dimensioningSpecifications == null
                || !dimensioningSpecifications.ConsiderLowOutputFrequencyForNotLoadCycle
                || lowOutputFrequencyAndIgbtData == null
                || lowOutputFrequencyAndIgbtData.LowOutputFrequencyDeratingData?.Count == 0)
            {
                // Without low-frequency derating the baseline is returned as a success with no
                // reason.
                return (derivedMaxCurrent, 0, true);
            }

            var outputFrequencyCurve = GetLowOutputFrequencyDeratingCurveWithoutLoadCycle(motorCurrents, lowOutputFrequencyAndIgbtData, adjustedRatedCurrent, pulseFrequency, isSynchronousMotor);

            var overloadPointResult = CalculateMaxCurrentFromOverloadPoint(lowOutputFrequencyAndIgbtData?.OverloadPoint, outputFrequencyCurve);
            var additionalOverloadPointsResult = CalculateMaxCurrentFromAdditionalOverloadPoints(lowOutputFrequencyAndIgbtData?.AdditionalOverloadPoints, outputFrequencyCurve);

            // A zero derating at the overload point's frequency fails the whole maximum-current
            // branch, whatever the other values are.
            if (!overloadPointResult.success)
            {
                return (null, DeratingReason.OutputFrequency, false);
            }

            // Null values count as 0 and ties go first to the baseline, then to the overload
            // point; e.g. baseline 80, overload point 100 at factor 0.9 (about 111.1) and
            // additional maximum 95 select 111.1 with OutputFrequency as reason.
            if (Double.IsGreaterOrEqual(derivedMaxCurrent.GetValueOrDefault(), overloadPointResult.requiredMaxCurrent.GetValueOrDefault())
                && Double.IsGreaterOrEqual(derivedMaxCurrent.GetValueOrDefault(), additionalOverloadPointsResult.max.GetValueOrDefault()))
            {
                // The motor baseline covers both point-derived values, so no derating reason is
                // reported.
                return (derivedMaxCurrent, 0, true);
            }
            else if (Double.IsGreaterOrEqual(overloadPointResult.requiredMaxCurrent.GetValueOrDefault(), additionalOverloadPointsResult.max.GetValueOrDefault()))
            {
                return (overloadPointResult.requiredMaxCurrent, overloadPointResult.isRelevant ? DeratingReason.OutputFrequency : 0, true);
            }
            return (additionalOverloadPointsResult.max, additionalOverloadPointsResult.isRelevant ? DeratingReason.OutputFrequency : 0, true);
        }

        private static (double? requiredMaxCurrent, bool isRelevant, bool success) CalculateMaxCurrentFromOverloadPoint(
            (double load, double frequency)? overloadPoint,
            Curve2D outputFrequencyCurve)
        {
            // A missing point, a missing curve or a frequency beyond the curve puts no constraint
            // on the maximum and still counts as success.
            if (!overloadPoint.HasValue || outputFrequencyCurve == null
                || Double.IsGreater(overloadPoint.Value.frequency, outputFrequencyCurve.GetMaxX()))
            {
                return (null, false, true);
            }

            outputFrequencyCurve.TryGetYFromX(overloadPoint.Value.frequency, overloadPoint.Value.frequency, out double derating);

            // Factor 0 fails with relevance set, factor 1 passes the load through without a
            // reason, and any other factor divides; e.g. load 100 at factor 0.8 requires 125.
            return Double.IsEqual(derating, 0.0)
                ? (null, true, false)
                : Double.IsEqual(derating, 1.0)
                    ? (overloadPoint.Value.load, false, true)
                    : (overloadPoint.Value.load / derating, true, true);
        }

        private static (double? max, bool isRelevant) CalculateMaxCurrentFromAdditionalOverloadPoints(
            IList<(double load, double frequency)> additionalOverloadPoints,
            Curve2D outputFrequencyCurve)
        {
            // A null list gives no requirement; an empty list, or one with only out-of-range
            // points, ends the same way through the loop.
            if (additionalOverloadPoints == null)
            {
                return (null, false);
            }

            double? requiredMaxCurrent = null;
            bool isRelevant = false;

            foreach ((double additionalOverloadPointsLoad, double additionalOverloadPointsFrequency) in additionalOverloadPoints)
            {
                if (!Double.IsGreater(additionalOverloadPointsFrequency, outputFrequencyCurve.GetMaxX()))
                {
                    outputFrequencyCurve.TryGetYFromX(additionalOverloadPointsFrequency, additionalOverloadPointsFrequency, out double derating);
                    // Unlike the single overload point, a zero derating here yields 0 instead of
                    // failing, so such a point is simply never recorded.
                    double maxCurrent = Double.IsEqual(derating, 0.0) ? 0.0 : additionalOverloadPointsLoad / derating;

                    // The running maximum starts as null, compared as 0, so only positive derated
                    // currents are recorded.
                    if (Double.IsGreater(maxCurrent, requiredMaxCurrent.GetValueOrDefault()))
                    {
                        requiredMaxCurrent = maxCurrent;
                        // Relevance follows the point that currently holds the maximum.
                        isRelevant = !Double.IsEqual(derating, 1.0);
                    }
                }
            }

            return (requiredMaxCurrent, isRelevant);
        }

        #endregion Max Current Calculation

        #endregion Implementation
    }
}
