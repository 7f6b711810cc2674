/*
 * Computes motor currents for load cycles, load characteristics and braking ramps. Each public
 * entry point first gets a per-segment current calculator from
 * CreateCurrentCalculatorForOneSegment, which takes the current-map, synchronous or asynchronous
 * route. It then evaluates that calculator at (speed, torque, load-off) points and reduces the
 * results to a maximum, an RMS effective and a maximum regenerative current. If any point yields
 * no value, the result carries Error with null currents. When currentCalcAllowed is false, the
 * result carries Unknown. The class keeps no state, and the stall current is passed through
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.FieldWeakeningCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.CurrentCalculations;

public static class CurrentCalculator
{
    /// <summary>
    /// Load-cycle entry point. It returns null when no segment calculator can be built, for example
    /// when synchronous data lacks interpolation points. Otherwise it delegates to
    /// CalculateCurrentsWithCourse.
    /// </summary>
    public static MotorCurrentsForLoadWithCourse? CalculateCurrents(
        bool currentCalcAllowed,
        double? dcLinkVoltage,
        double terminalVoltage,
        ILoadCycleAtStage loadCycle,
        MotorProductData productData,
        MotorDataAdjusted productDataAdjusted,
        List<CurrentPointInCurrentMap> currentMap,
        SZDouble? systemicStallCurrent)
    {
        MotorCurrentsForLoadWithCourse? result = null;

        var currentCalculatorForOneLoadSegment = CreateCurrentCalculatorForOneSegment(
            dcLinkVoltage, terminalVoltage, productData, productDataAdjusted, currentMap);

        if (currentCalculatorForOneLoadSegment != null)
        {
            // A systemic stall current takes precedence over the one in the product data. It is
            // only copied into the result and never used in the calculation.
            var stallCurrent = systemicStallCurrent ?? productData?.OperationalData?.StallCurrent;
            result = CalculateCurrentsWithCourse(
                currentCalcAllowed, loadCycle,
                currentCalculatorForOneLoadSegment, stallCurrent);
        }

        return result;
    }
        
    /// <summary>
    /// Load-characteristic entry point. It builds the calculator the same way as the load-cycle
    /// overload, but returns currents without a per-segment course.
    /// </summary>
    public static MotorCurrentsForLoad? CalculateCurrents(
        bool currentCalcAllowed,
        double? dcLinkVoltage,
        double terminalVoltage,
        ILoadCharacteristics loadCharacteristic,
        MotorProductData productData,
        MotorDataAdjusted productDataAdjusted,
        List<CurrentPointInCurrentMap> currentMap,
        SZDouble? systemicStallCurrent)
    {
        MotorCurrentsForLoad? result = null;

        var currentCalculatorForOneLoadSegment = CreateCurrentCalculatorForOneSegment(
            dcLinkVoltage, terminalVoltage, productData, productDataAdjusted, currentMap);

        if (currentCalculatorForOneLoadSegment != null)
        {
            var stallCurrent = systemicStallCurrent ?? productData?.OperationalData?.StallCurrent;
            result = CalculateCurrents(currentCalcAllowed, loadCharacteristic,
                currentCalculatorForOneLoadSegment, stallCurrent);
        }

        return result;
    }
    
    /// <summary>
    /// This method is used by CalculateCurrents method
    /// </summary>
    public static MotorCurrentsForLoad? CalculateCurrents(
        bool currentCalcAllowed,
        ILoadCharacteristics loadCharacteristics,
        ICurrentCalculatorForOneSegment? calculatorForOneSegment,
        SZDouble? motorStallCurrent)
    {
        // Unknown marks a calculation that was not attempted. Error marks one where a load point
        // could not be evaluated.
        if (!currentCalcAllowed)
        {
            return new MotorCurrentsForLoad(null, null, null, motorStallCurrent, ValidationResult.Unknown);
        }

        //Current at lower Bound
        var currentAtBaseloadMaxBound = 0.0;

        //Current at upper Bound
        var currentAtOverloadMaxBound = 0.0;

        // A null characteristic or a null calculator skips both loops and produces the Error
        // result.
        var success = loadCharacteristics != null && calculatorForOneSegment != null;

        if (success)
        {
            // Baseload points are the relevant curve points followed by the additional points. X
            // is speed, Y is torque, and the load-off flag is always false.
            var loadPointsForBaseloadCurrent = new List<CurvePoint2D>();
            if (loadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation != null)
            {
                loadPointsForBaseloadCurrent.AddRange(loadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation);
            }

            if (loadCharacteristics.AdditionalBaseloadPoints != null)
            {
                loadPointsForBaseloadCurrent.AddRange(loadCharacteristics.AdditionalBaseloadPoints);
            }

            foreach (var loadPoint in loadPointsForBaseloadCurrent)
            {
                var currentForSegmentMaybe =
                    calculatorForOneSegment.GetCurrentForSegment(loadPoint.X, loadPoint.Y, false);

                if (!currentForSegmentMaybe.HasValue)
                {
                    // The loop continues after a failed point, but success stays false, so any
                    // bounds found are discarded in favour of the Error result.
                    success = false;
                }
                else if (Siemens.Sizer.Significance.Compare.Double.IsGreater(currentForSegmentMaybe.Value,
                        currentAtBaseloadMaxBound))
                {
                    // The overload bound is seeded with the baseload maximum, so it can never end
                    // up below it. For example, baseload currents 3, 5 and 4 give a baseload bound
                    // of 5 and an overload start value of 5.
                    currentAtBaseloadMaxBound = currentForSegmentMaybe.Value;
                    currentAtOverloadMaxBound = currentForSegmentMaybe.Value;
                }
            }
        }

        // Overload points are evaluated only if every baseload point succeeded. Continuing the
        // example, overload currents 4 and 7 raise the overload bound to 7, while overload
        // currents of 2 and 4 would leave it at 5.
        if (success)
        {
            var loadPointsForOverloadCurrent = new List<CurvePoint2D>();
            if (loadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation != null)
            {
                loadPointsForOverloadCurrent.AddRange(loadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation);
            }

            if (loadCharacteristics.AdditionalOverloadPoints != null)
            {
                loadPointsForOverloadCurrent.AddRange(loadCharacteristics.AdditionalOverloadPoints);
            }

            foreach (var loadPoint in loadPointsForOverloadCurrent)
            {
                var currentForSegmentMaybe =
                    calculatorForOneSegment.GetCurrentForSegment(loadPoint.X, loadPoint.Y, false);

                if (!currentForSegmentMaybe.HasValue)
                {
                    success = false;
                }
                else if (Siemens.Sizer.Significance.Compare.Double.IsGreater(currentForSegmentMaybe.Value,
                        currentAtOverloadMaxBound))
                {
                    currentAtOverloadMaxBound = currentForSegmentMaybe.Value;
                }
            }
        }

        // The overload maximum becomes the max current, the baseload maximum becomes the effective
        // current, and the regenerative current is fixed at 0.0. With no points at all, both
        // currents are 0.0 and the result still says Ok.
        return success
            ? new MotorCurrentsForLoad(
                currentAtOverloadMaxBound,
                currentAtBaseloadMaxBound,
                0.0,
                motorStallCurrent,
                ValidationResult.Ok)
            : new MotorCurrentsForLoad(null, null, null, motorStallCurrent, ValidationResult.Error);
    }

    /// <summary>
    /// Braking-ramp entry point. It returns null for a null ramp, for a braking load of zero or
    /// less, when no calculator can be built, or when the point cannot be evaluated. Otherwise it
    /// returns the current at (LoadSpeed, BrakingLoad).
    /// </summary>
    public static double? CalculateCurrents(
        double? dcLinkVoltage,
        double terminalVoltage,
        IElectricalBrakingRamp brakingRamp,
        MotorProductData productData,
        MotorDataAdjusted productDataAdjusted,
        List<CurrentPointInCurrentMap> currentMap)
    {
        if (brakingRamp == null || brakingRamp.BrakingLoad <= 0.0)
        {
            return null;
        }

        double? maxRegenerativeCurrent = null;

        var calculatorForOneSegment = CreateCurrentCalculatorForOneSegment(
            dcLinkVoltage, terminalVoltage, productData, productDataAdjusted, currentMap);
        // If no calculator was built, the null-conditional call leaves currentMaybe null, and the
        // method returns null.
        var currentMaybe = calculatorForOneSegment?.GetCurrentForSegment(
            brakingRamp.LoadSpeed, brakingRamp.BrakingLoad, false);

        if (currentMaybe != null)
        {
            maxRegenerativeCurrent = currentMaybe.Value;
        }

        return maxRegenerativeCurrent;
    }

    /// <summary>
    /// This method is used by CalculateCurrents method
    /// </summary>
    public static MotorCurrentsForLoadWithCourse? CalculateCurrentsWithCourse(
        bool currentCalcAllowed,
        ILoadCycleAtStage? load,
        ICurrentCalculatorForOneSegment calculatorForOneSegment,
        SZDouble? motorStallCurrent)
    {
        // This check comes before the null checks, so a disallowed calculation returns Unknown
        // even when load or calculator is null.
        if (!currentCalcAllowed)
        {
            var motorCurrents =
                new MotorCurrentsForLoad(null, null, null, motorStallCurrent, ValidationResult.Unknown);
            return new MotorCurrentsForLoadWithCourse(motorCurrents, null);
        }

        if (load == null || calculatorForOneSegment == null)
        {
            return null;
        }

        // Each segment is evaluated at its average work speed and effective work load. The first
        // segment without a value sets the whole course to null, so no effective current is ever
        // computed from a partial course.
        var currentCourseMaybe = new List<double>();
        foreach (var loadSegment in load.LoadSegments)
        {
            var currentForSegmentMaybe = calculatorForOneSegment.GetCurrentForSegment(loadSegment.AverageWorkSpeed,
                loadSegment.EffectiveWorkLoad, loadSegment.IsWorkLoadOff);

            if (!currentForSegmentMaybe.HasValue)
            {
                currentCourseMaybe = null;
                break;
            }
            
            currentCourseMaybe.Add(currentForSegmentMaybe.Value);
        }

        // The max-value course comes from a separate point set, LoadCycle4MaxValues. It is
        // computed even when the segment course has already failed. Item1 is the course and Item2
        // is the maximum regenerative current.
        var currentCourseAndMaxRegenerativeCurrentMaybe =
            CalculateMaxCurrentCourse(load.LoadCycle4MaxValues, calculatorForOneSegment);

        return BuildMotorCurrentsForLoadWithCourse(motorStallCurrent, currentCourseMaybe,
            currentCourseAndMaxRegenerativeCurrentMaybe.Item1, currentCourseAndMaxRegenerativeCurrentMaybe.Item2);
    }

    /// <summary>
    /// The result is Ok only when both courses are non-empty. The effective current is the RMS of
    /// the segment course, and the max current is the largest entry of the max-value course.
    /// </summary>
    private static MotorCurrentsForLoadWithCourse BuildMotorCurrentsForLoadWithCourse(SZDouble? motorStallCurrent,
        List<double>? currentCourse, List<double>? maxCurrentCourse, double maxRegenerativeCurrent)
    {
        // An empty course is turned into null, so callers see null both for a failed evaluation
        // and for a load without segments.
        if (currentCourse?.Count == 0)
        {
            currentCourse = null;
        }
            
        MotorCurrentsForLoad result;
        
        if (currentCourse != null && currentCourse.Count > 0 && maxCurrentCourse != null && maxCurrentCourse.Count > 0)
        {
            //Calculation of the Maximal Current
            var maxCurrent = GetMaxCurrent(maxCurrentCourse);

            //Calculation of the Effective Current
            var effectiveCurrent = GetEffectiveCurrent(currentCourse);

            result = new MotorCurrentsForLoad(maxCurrent, effectiveCurrent, maxRegenerativeCurrent, motorStallCurrent,
                ValidationResult.Ok);
        }
        else
        {
            result = new MotorCurrentsForLoad(null, null, null, motorStallCurrent, ValidationResult.Error);
        }

        // The segment course is attached even to an Error result, for example when only the
        // max-value course failed.
        return new MotorCurrentsForLoadWithCourse(result, currentCourse);
    }

    /// <summary>
    /// A point counts as regenerative when workLoad times workSpeed is negative. For example, speed
    /// 1000 and load -20 give -20000, so that point qualifies. The regenerative maximum starts at 0
    /// and stays 0 when no point qualifies. On the first failing point the course becomes null, but
    /// the regenerative maximum found so far is still returned.
    /// </summary>
    public static (List<double>? currentCourse, double maxRegenerativeCurrent) CalculateMaxCurrentCourse(
        ILoadCycle4MaxValues load4MaxValues, ICurrentCalculatorForOneSegment calculatorForOneSegment)
    {
        double maxRegenerativeCurrent = 0;
        List<double>? currentCourse = new List<double>();

        foreach (var loadPoint in load4MaxValues.LoadPoints4MaxValues)
        {
            var workLoad = loadPoint.WorkLoad;
            var workSpeed = loadPoint.WorkSpeed;
            var isWorkLoadOff = loadPoint.IsWorkLoadOff;
            
            var currentForSegmentMaybe = calculatorForOneSegment.GetCurrentForSegment(workSpeed, workLoad, isWorkLoadOff);

            if (!currentForSegmentMaybe.HasValue)
            {
                currentCourse = null;
                break;
            }

            var currentForSegment = currentForSegmentMaybe.Value;

            if (Siemens.Sizer.Significance.Compare.Double.IsLower(workLoad * workSpeed, 0)
                && Siemens.Sizer.Significance.Compare.Double.IsLower(maxRegenerativeCurrent, currentForSegment))
            {
                maxRegenerativeCurrent = currentForSegment;
            }

            currentCourse.Add(currentForSegment);
        }

        return (currentCourse, maxRegenerativeCurrent);
    }

    /// <summary>
    /// Here a failed point returns an empty list rather than null. An empty input also returns an
    /// empty list, so callers cannot tell the two cases apart.
    /// </summary>
    internal static List<double> CalculateCurrents4LoadPoints(List<(CurvePoint2D loadPoint, bool isLoadOff)> loadPoints,
        ICurrentCalculatorForOneSegment calculatorForOneSegment)
    {
        var result = new List<double>();
        foreach (var loadPoint in loadPoints)
        {
            var speed = loadPoint.loadPoint.X;
            var torque = loadPoint.loadPoint.Y;
            var isWorkLoadOff = loadPoint.isLoadOff;

            var currentForSegmentMaybe = calculatorForOneSegment.GetCurrentForSegment(speed, torque, isWorkLoadOff);
            if (!currentForSegmentMaybe.HasValue)
            {
                return new List<double>();
            }

            result.Add(currentForSegmentMaybe.Value);
        }

        return result;
    }

    /// <summary>
    /// Returns 0 for a null or empty list instead of letting Max throw.
    /// </summary>
    internal static double GetMaxCurrent(List<double> currentCourse)
    {
        double result = 0;
        if (currentCourse != null && 0 < currentCourse.Count)
        {
            result = currentCourse.Max();
        }

        return result;
    }


    /// <summary>
    /// Root mean square of the course. For example, currents 3 and 4 give (9 + 16) / 2 = 12.5, and
    /// the square root is about 3.54. The only caller shown passes a non-empty list; an empty one
    /// would give 0/0, which is NaN.
    /// </summary>
    private static double GetEffectiveCurrent(List<double> currentCourse)
    {
        double sumOfCurrents = 0;

        foreach (var current in currentCourse)
        {
            sumOfCurrents += Math.Pow(current, 2.0);
        }

        if (0 > sumOfCurrents)
        {
            throw new InvalidOperationException(
                "CurrentCalculator.GetEffectiveCurrent: sumOfCurrents < 0, this should be impossible");
        }

        return Math.Sqrt(sumOfCurrents / currentCourse.Count);
    }

    /// <summary>
    /// The CurrentMap calculation method takes priority over motor technology and uses only the
    /// terminal voltage and the map. Synchronous motors need a DC link voltage and throw
    /// ArgumentNullException without one. Asynchronous motors use the adjusted data. Reluctance
    /// motors without a current map throw. Any other technology returns null. productData and its
    /// BasicData must not be null.
    /// </summary>
    public static ICurrentCalculatorForOneSegment? CreateCurrentCalculatorForOneSegment(double? dcLinkVoltage,
        double terminalVoltage, MotorProductData productData, MotorDataAdjusted productDataAdjusted,
        List<CurrentPointInCurrentMap> currentMap)
    {
        ICurrentCalculatorForOneSegment currentCalculatorForOneLoadSegment = null;

        if (productData.BasicData.CurrentCalculationMethod == CurrentCalculationMethod.CurrentMap)
        {
            return GetCurrentCalculatorWithCurrentMap(terminalVoltage, currentMap);
        }

        switch (productData.BasicData.MotorTechnology)
        {
            case MotorTechnology.Synchron:
                ArgumentNullException.ThrowIfNull(dcLinkVoltage);
                // The voltage limit provider depends on the DC link voltage and is handed to the
                // synchronous calculator together with that same voltage.
                var voltageLimitProviderFactory = new VoltageLimitProviderFactory(productData, productDataAdjusted, dcLinkVoltage!.Value);
                var voltageLimitProvider = voltageLimitProviderFactory.CreateVoltageLimitProvider();
                currentCalculatorForOneLoadSegment =
                    GetCurrentCalculator4Synch(dcLinkVoltage!.Value, productData, voltageLimitProvider);
                break;
            case MotorTechnology.Asynchronous:
                currentCalculatorForOneLoadSegment = GetCurrentCalculator4Asynch(productData, productDataAdjusted);
                break;
            case MotorTechnology.Reluctance:
                throw new InvalidOperationException("For motor technology 'Reluctance' the current calculation method 'CurrentMap' was expected.");
        }

        return currentCalculatorForOneLoadSegment;
    }

    /// <summary>
    /// Returns null when either interpolation point pair, the interpolation type or the max torque
    /// is missing. Otherwise it combines a torque-building current calculator, an inductance
    /// saturator built from its KT0 and KTMax values, and a short-circuit current into one
    /// calculator.
    /// </summary>
    private static ICurrentCalculatorForOneSegment? GetCurrentCalculator4Synch(double dcLinkVoltage,
        MotorProductData productData,
        IVoltageLimitProvider voltageLimitProvider)
    {
        if (productData.OperationalData.CurrentInterpolationData.TorquePoint1 == null
            || productData.OperationalData.CurrentInterpolationData.CurrentPoint1 == null
            || productData.OperationalData.CurrentInterpolationData.TorquePoint2 == null
            || productData.OperationalData.CurrentInterpolationData.CurrentPoint2 == null
            || productData.OperationalData.CurrentInterpolationData.InterpolationType == null
            || productData.OperationalData.MaxTorque == null)
        {
            return null;
        }

        var currentCurveProviderForSyncMotorsInput = new CurrentCurveProviderForSyncMotorsInput(
                              productData.OperationalData.CurrentInterpolationData.TorquePoint1.Value.Value,
                              productData.OperationalData.CurrentInterpolationData.CurrentPoint1.Value.Value,
                              productData.OperationalData.CurrentInterpolationData.TorquePoint2.Value.Value,
                              productData.OperationalData.CurrentInterpolationData.CurrentPoint2.Value.Value,
                              productData.OperationalData.MaxTorque.Value.Value,
                              productData.OperationalData.MaxCurrent.Value,
                              productData.OperationalData.CurrentInterpolationData.InterpolationType.Value);

        ITorqueBuildingCurrentCalculator balancingFactorSynchronous =
            TorqueBuildingCurrentCalculator4SyncMotors.Create(currentCurveProviderForSyncMotorsInput,
                productData.OperationalData.RatedSpeed.Value,
                productData.BasicData.IronPowerLoss?.Value);

        var knOfKTMax =
            new InductanceSaturator(
                balancingFactorSynchronous.KT0,
                balancingFactorSynchronous.KTMax,
                productData.BasicData.RotatingFieldInductanceTransverse?.Value,
                productData.BasicData.RotatingFieldInductanceLongitudinal?.Value);

        // GetValueOrDefault turns a missing short-circuit current into 0.0 instead of aborting the
        // build.
        double? shortCircuitCurrent2Use = ShortCircuitCurrentCalculator.GetShortCircuitCurrent2Use(
            productData.OperationalData.ShortCircuitCurrent?.Value, 
            productData.OperationalData.StallTorque?.Value,
            productData.OperationalData.StallCurrent?.Value,
            productData.BasicData.RotatingFieldInductanceLongitudinal?.Value,
            productData.BasicData.NumberOfPoles);

        var calculatorForOneLoadSegment = new CurrentCalculatorForOneSegmentForSyncMotors(
            new CurrentCalculatorForOneSegmentForSyncMotorsInput(
                voltageLimitProvider,
                dcLinkVoltage,
                productData.BasicData.NumberOfPoles,
                productData.BasicData.InductanceOfSeriesReactor?.Value,
                productData.OperationalData.MaxCurrent.Value,
                shortCircuitCurrent2Use.GetValueOrDefault()),
            balancingFactorSynchronous,
            knOfKTMax);
        return calculatorForOneLoadSegment;
    }

    /// <summary>
    /// Combines the raw interpolation torque points with the adjusted interpolation currents, max
    /// torque, max current, magnetising current and rated speed.
    /// </summary>
    private static ICurrentCalculatorForOneSegment? GetCurrentCalculator4Asynch(MotorProductData productData,
        MotorDataAdjusted productDataAdjusted)
    {
        var torqueBuildingCurrentCurve =
            CurrentCurveProviderForAsyncMotors.CreateTorqueBuildingCurrentCurve(
                new CurrentCurveProviderForAsyncMotorsInput(
                    productData.OperationalData.CurrentInterpolationData.TorquePoint1?.Value,
                    productDataAdjusted.InterpolationCurrent1,
                    productData.OperationalData.CurrentInterpolationData.TorquePoint2?.Value,
                    productDataAdjusted.InterpolationCurrent2, 
                    productDataAdjusted.MaxTorque?.Value,
                    productDataAdjusted.MaxCurrentAdjusted, 
                    productDataAdjusted.EffectiveMagnetisingCurrentAdjusted));

        var calculatorForOneLoadSegment =
            new CurrentCalculatorForOneSegmentForAsyncMotors(
                new CurrentCalculatorForOneSegmentForAsyncMotorsInput(
                    productDataAdjusted.RatedSpeedAdjusted,
                    productDataAdjusted.EffectiveMagnetisingCurrentAdjusted), torqueBuildingCurrentCurve);
        return calculatorForOneLoadSegment;
    }

    /// <summary>
    /// The terminal voltage and the map are passed through unchanged.
    /// </summary>
    private static ICurrentCalculatorForOneSegment GetCurrentCalculatorWithCurrentMap(double terminalVoltage,
        List<CurrentPointInCurrentMap> currentMap)
    {
        return new CurrentCalculatorForOneSegmentWithCurrentMap(terminalVoltage, currentMap);
    }
}
