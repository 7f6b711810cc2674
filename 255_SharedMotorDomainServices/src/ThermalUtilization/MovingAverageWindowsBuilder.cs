using Shared.Common.DomainModel.Commons.Load;

namespace Shared.Motor.DomainServices.ThermalUtilization;

using System;
using System.Collections.Generic;
using System.Linq;
using Double = Siemens.Sizer.Significance.Compare.Double;

public static class MovingAverageWindowsBuilder
{
    /// <summary>
    /// Gets the moving average windows.
    /// Does NOT sort the Segments by rotational speed or RMS value!
    /// </summary>
    /// <param name="loadSegments">The segments.</param>
    /// <param name="deltaT">The delta t.</param>
    /// <param name="thermalConstant">The thermal constant.</param>
    /// <param name="thermalConstantFactor">The thermal constant factor.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentException">Window step length is negative or zero.</exception>
    public static IReadOnlyList<IReadOnlyList<ILoadCycleSegment>> GetMovingAverageWindows(IEnumerable<ILoadCycleSegment> loadSegments, double deltaT, double thermalConstant, double thermalConstantFactor)
    {
        // The factor scales the base constant, so all window sizing below uses the product, not
        // the raw thermal constant.
        var thermalConstant2Use = thermalConstant * thermalConstantFactor;

        ArgumentNullException.ThrowIfNull(loadSegments,
            nameof(loadSegments));
        if (deltaT <= 0) throw new ArgumentException(@"deltaT <= 0");
        // Checked after the product is formed, so a zero or negative factor is rejected here as
        // well as a zero constant.
        if (thermalConstant2Use <= 0) throw new ArgumentException(@"thermalConstant2Use<= 0");

        // Repeat cycle until it is half of the thermal constant
        var cycleSegments = RepeatCycleForHalfTauLength(loadSegments.ToList(), deltaT, thermalConstant2Use);

        var windows = new List<IReadOnlyList<ILoadCycleSegment>>();
                
        // Cycles no longer than the effective constant yield exactly one window holding every
        // segment, and BuildMovingAverages is never reached for them.
        if (Double.IsLowerOrEqual(
                cycleSegments.Count * deltaT,
                thermalConstant2Use))
        {
            //single thermal average, because the load cycle is shorter than the thermal constant
            windows.Add(cycleSegments.ToList());
            return windows;
        }


        // *** => Calculate (sliding window) thermal averages
        var averageWidth = (int)Math.Ceiling(thermalConstant2Use / deltaT);
        var stepWidth = (int)Math.Floor(averageWidth * AverageStepFactor);
        // Windows of fewer than 10 segments floor the step to 0, which BuildMovingAverages
        // rejects, so the step is raised to 1.
        if (stepWidth == 0)stepWidth = 1;

        // This path is only reached when the cycle is longer than the constant, so segmentsCount >
        // averageWidth normally holds here.
        windows.AddRange(BuildMovingAverages(cycleSegments, averageWidth, stepWidth));

        return windows;
    }

    /// <summary>
    /// Repeat cycle until it is half of the thermal constant
    /// </summary>
    /// <param name="loadCycleSegments"></param>
    /// <param name="deltaT"></param>
    /// <param name="thermalConstant2Use"></param>
    /// <returns></returns>
    internal static List<ILoadCycleSegment> RepeatCycleForHalfTauLength(List<ILoadCycleSegment> loadCycleSegments,
                                                               double deltaT, double thermalConstant2Use)
    {
        var cycleSegments = new List<ILoadCycleSegment>(loadCycleSegments);
        var cycleTime = cycleSegments.Count * deltaT;
        if (Double.IsGreater(cycleTime, thermalConstant2Use / 2) &&
            Double.IsLower(cycleTime, thermalConstant2Use))
        {
            // Appends the original list, not cycleSegments, so the cycle is doubled exactly once
            // and never more.
            cycleSegments.AddRange(loadCycleSegments);
        }

        return cycleSegments;
    }
    /// <summary>
    /// Treats the segments as a repeating cycle: windows that run past the end wrap around to the
    /// start. Windows start at every stepWidth-th index, so there are ceil(count / stepWidth) of
    /// them.
    /// </summary>
    public static IReadOnlyList<IReadOnlyList<ILoadCycleSegment>> BuildMovingAverages(IEnumerable<ILoadCycleSegment> loadSegments,int averageWidth, 
                                                                      int stepWidth)
    {
        ArgumentNullException.ThrowIfNull(loadSegments,
            nameof(loadSegments));
        var segmentList = loadSegments.ToList();

        var segmentsCount = segmentList.Count;
        // Every window must fit inside the list, and the wrap-around may only come back to the
        // start once.
        if (segmentsCount <= averageWidth)
        {
            throw new ArgumentException(@"segmentsCount <= averageWidth");
        }
        if (averageWidth <= 1)
        {
            throw new ArgumentException(@"averageWidth <= 1");
        }
        if (stepWidth <= 0){
            throw new ArgumentException(@"stepWidth <= 0");
        }
        // Each step must be shorter than a window, so consecutive windows overlap.
        if (stepWidth >= averageWidth)
        {
            throw new ArgumentException(@"stepWidth >= averageWidth");
        }

        var averagesList = new List<List<ILoadCycleSegment>>();
        for (var i = 0; i < segmentsCount; i += stepWidth)
        {
            int negativeCount = 0;
            int positiveCount = averageWidth;
            int endIndex = i + averageWidth;

            // Example: 10 segments, width 4, start 8 gives indices 8, 9, 0, 1.
            if (endIndex > segmentsCount)
            {
                negativeCount = endIndex - segmentsCount;
                positiveCount = averageWidth - negativeCount;
            }

            var period = new List<ILoadCycleSegment>();

            period.AddRange(segmentList.GetRange(i, positiveCount));
            if (negativeCount > 0)
            {
                period.AddRange(segmentList.GetRange(index: 0, negativeCount));
            }
            averagesList.Add(period);
        }

        return averagesList;
    }
    
    private const double AverageStepFactor = 0.1;
    
}
