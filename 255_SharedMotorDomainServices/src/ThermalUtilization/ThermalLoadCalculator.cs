/*
 * Finds the thermally critical load point of a load cycle. The cycle segments are split into
 * moving windows, and each window is reduced to a point made of average speed and effective
 * thermal workload. The injected utilization calculator then rates every point, and the worst one
 * is kept. Once any point has no utilization, the result is the invalid point with the highest
 * speed and a null utilization; otherwise it is the point with the highest utilization, with ties
 * going to the later point. The second CalculateThermalLoadPointAndUtilization overload applies
 * the same rule to two lists of baseload points.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainServices.LoadCalculations;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.ThermalUtilization;

public class ThermalLoadCalculator
{
    /// <summary>
    /// Required collaborator; the constructor rejects null.
    /// </summary>
    private readonly IThermalUtilizationCalculator _thermalUtilizationCalculator;

    public ThermalLoadCalculator(IThermalUtilizationCalculator thermalUtilCalculator)
    {
        _thermalUtilizationCalculator = thermalUtilCalculator ?? throw new ArgumentNullException(nameof(thermalUtilCalculator));
    }

    /// <summary>
    ///     The load cycle is split into value intervals of the thermal constant * thermalConstantFactor by using running averages
    ///     thermal constant factor corrects the base value of the thermal constant
    ///         * 1.0 => use just base value
    ///         * 0.5 use half the value of thermal constant (cause of faster temperature rise at higher speeds)
    /// </summary>
    /// <param name="loadSegments"></param>
    /// <param name="deltaT"></param>
    /// <param name="thermalConstant"></param>
    /// <param name="thermalConstantFactor"></param>
    /// <param name="thermalStaticSpeed"></param>
    /// <returns></returns>
    public ThermalLoadPointAndUtilization CalculateThermalLoadPointAndUtilization(IEnumerable<ILoadCycleSegment> loadSegments,
                                                                                  double deltaT, double thermalConstant, double thermalConstantFactor, double? thermalStaticSpeed)
    {
        // Any ArgumentException from the window builder, for a null segment list, non-positive
        // deltaT or a non-positive scaled thermal constant, reaches the caller unchanged.
        var averages = GetThermalMovingAverages(loadSegments,
                                                          deltaT,
                                                          thermalConstant,
                                                          thermalConstantFactor,
                                                          thermalStaticSpeed);
        return FindCriticalUtilizationInAverages(averages);
    }
   
    public ThermalLoadPointAndUtilization FindCriticalUtilizationInAverages(IEnumerable<CurvePoint2D> averagesList)
    {
        var curveMotor = _thermalUtilizationCalculator;
        
        // A null list gives a zero point with a null utilization.
        if (averagesList == null)return  new ThermalLoadPointAndUtilization(0.0, 0.0, default);

        var firstNotValidUtilFound = false;
        var relevantX = 0.0;
        var relevantY = 0.0;
        double? relevantUtilization = default;

        foreach (var average in averagesList)
        {
            var utilization = curveMotor.GetThermalUtilization(average.X, average.Y);

            if (!utilization.HasValue)
            {
                // The first invalid point always replaces the current choice, even a valid one
                // seen earlier. Later invalid points replace it only at equal or higher speed.
                // Example: invalid points at speeds 100 and then 80 leave 100 chosen.
                if (!firstNotValidUtilFound || Double.IsGreaterOrEqual(average.X, relevantX))
                {
                    relevantY = average.Y;
                    relevantX = average.X;
                    relevantUtilization = default;
                }

                firstNotValidUtilFound = true;
                continue;
            }

            // After an invalid point, valid points are ignored, so an invalid result always wins.
            if (firstNotValidUtilFound)
            {
                continue;
            }
                
            // Uses greater-or-equal, so on a tie the later point wins. Example: utilizations 70,
            // 85, 85 select the second 85.
            if (!relevantUtilization.HasValue
                || Double.IsGreaterOrEqual(utilization.Value,
                    relevantUtilization.Value))
            {
                relevantY = average.Y;
                relevantX = average.X;
                relevantUtilization = utilization.Value;
            }
        }

        // Y is passed as the effective workload and X as the average speed, matching the
        // constructor's parameter order.
        return new ThermalLoadPointAndUtilization(relevantY,
                                                    relevantX,
                                                    relevantUtilization);
            
        
    }
    /// <summary>
    /// Each window becomes one CurvePoint2D, with X as the window's average work speed and Y as its
    /// effective thermal workload, in window order.
    /// </summary>
    public static IEnumerable<CurvePoint2D> GetThermalMovingAverages(IEnumerable<ILoadCycleSegment> loadSegments,
                                                                     double deltaT, double thermalConstant, double thermalConstantFactor, double? thermalStaticSpeed)
    {
        var movingAverageWindows = MovingAverageWindowsBuilder.GetMovingAverageWindows(loadSegments,
                                                                                       deltaT,
                                                                                       thermalConstant,
                                                                                       thermalConstantFactor);
            
        var averagesList = new List<CurvePoint2D>();

        foreach (var window in movingAverageWindows)
        {
            var averageWorkSpeed = CommonLoadCalculations.GetAverageWorkSpeed(window);
            var effectiveThermalWorkload = CommonLoadCalculations.GetEffectiveThermalWorkload(window,
                                                                                                   thermalStaticSpeed);
            averagesList.Add(new CurvePoint2D(averageWorkSpeed, effectiveThermalWorkload));
        }

        return averagesList;
    }
    /// <summary>
    /// The relevant points are evaluated first and the additional points second, using running
    /// values shared through ref. A valid additional point therefore replaces the choice only if it
    /// matches or beats the best from the first list, and an invalid point in the first list blocks
    /// all valid ones in the second.
    /// </summary>
    internal ThermalLoadPointAndUtilization CalculateThermalLoadPointAndUtilization(IReadOnlyList<CurvePoint2D> relevantBaseloadCurvePoints, 
        IReadOnlyList<CurvePoint2D> additionalBaseloadCurvePoints)
    {
        var relevantX = 0.0;
        var relevantY = 0.0;
        double? relevantUtilization = default;
        var invalidUtilizationFound = false;

        if (relevantBaseloadCurvePoints != null)
        {
            // Carries the invalid flag into the second pass.
            invalidUtilizationFound = EvaluateUtilizationsForLoadPoints(relevantBaseloadCurvePoints, 
                invalidUtilizationFound, ref relevantX, ref relevantY, ref relevantUtilization);
        }

        if (additionalBaseloadCurvePoints != null)
        {
            // The returned flag is not needed after the last list.
            EvaluateUtilizationsForLoadPoints(additionalBaseloadCurvePoints, invalidUtilizationFound, ref relevantX,
                ref relevantY, ref relevantUtilization);
        }

        return new ThermalLoadPointAndUtilization(
                relevantY,
                relevantX,
                relevantUtilization);
    }

    /// <summary>
    /// Applies the same selection rule as FindCriticalUtilizationInAverages, but updates the
    /// caller's running speed, workload and utilization through ref. Returns true if an invalid
    /// utilization was seen here or was already flagged on entry.
    /// </summary>
    private bool EvaluateUtilizationsForLoadPoints(IReadOnlyList<CurvePoint2D> baseloadCurvePoints,
        bool invalidUtilizationFound, ref double relevantX, ref double relevantY, ref double? relevantUtilization)
    {
        foreach (var baseload in baseloadCurvePoints)
        {
            var utilization = _thermalUtilizationCalculator.GetThermalUtilization(baseload.X,
                baseload.Y);

            if (!utilization.HasValue)
            {
                if (!invalidUtilizationFound ||
                    Double.IsGreaterOrEqual(baseload.X,
                        relevantX))
                {
                    relevantY = baseload.Y;
                    relevantX = baseload.X;
                    relevantUtilization = default;
                }

                invalidUtilizationFound = true;
            }
            else
            {
                if (invalidUtilizationFound)
                {
                    continue;
                }

                if (!relevantUtilization.HasValue
                    || Double.IsGreaterOrEqual(utilization.Value,
                        relevantUtilization.Value))

                {
                    relevantY = baseload.Y;
                    relevantX = baseload.X;
                    relevantUtilization = utilization;
                }
            }
        }

        return invalidUtilizationFound;
    }
}
