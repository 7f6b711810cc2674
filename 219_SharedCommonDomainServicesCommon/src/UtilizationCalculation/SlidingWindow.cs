using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainServices.Commons.UtilizationCalculation;

/// <summary>
///     Calculates the utilization of the peak single value and the root mean square value over a time interpolation
///     function about a sliding window.
/// </summary>
public static class SlidingWindow
{

    /// <summary>
    /// Calculates the maximum value of the sliding root mean square (RMS) window over the input values.
    /// </summary>
    /// <param name="windowWidthInSeconds">The width of the sliding window in seconds.</param>
    /// <param name="deltaT">The time interval between input values.</param>
    /// <param name="inputValues">The input values over which to calculate the sliding window.</param>
    /// <returns>The maximum value of the sliding RMS window.</returns>
    public static double CalculateMaximumSlidingWindowRMS(double? windowWidthInSeconds, double? deltaT, IReadOnlyList<double> inputValues)
    {
        // Squaring here and rooting the windowed mean gives RMS, e.g. window values 3 and 4 give
        // sqrt(12.5) ≈ 3.54.
        List<double> squaredInputValues = inputValues?.Select(x => Math.Pow(x, 2)).ToList();
        double result = CalculateMaximumSlidingWindow(windowWidthInSeconds, deltaT, squaredInputValues);

        // The mean square is only rooted when positive; an empty or invalid input gives 0.
        return Double.IsGreater(result, 0) ? Math.Sqrt(result) : 0;
    }

    /// <summary>
    /// Calculates the maximum absolute value of the sliding window over the input values.
    /// </summary>
    /// <param name="windowWidthInSeconds">The width of the sliding window in seconds.</param>
    /// <param name="deltaT">The time interval between input values.</param>
    /// <param name="inputValues">The input values over which to calculate the sliding window.</param>
    /// <returns>The maximum absolute value of the sliding window.</returns>
    public static double CalculateMaximumAbsoluteSlidingWindow(double? windowWidthInSeconds, double? deltaT, IReadOnlyList<double> inputValues)
    {
        List<double> absoluteInputValues = inputValues?.Select(x => Math.Abs(x)).ToList();
        return CalculateMaximumSlidingWindow(windowWidthInSeconds, deltaT, absoluteInputValues);
    }

    public static double CalculateMaximumSlidingWindow(double? windowWidthInSeconds, double? deltaT, IList<double> inputValues)
    {
        if (inputValues == null || inputValues.Count == 0 || !deltaT.HasValue ||
            Double.IsLowerOrEqual(deltaT.Value, 0) || !windowWidthInSeconds.HasValue ||
            Double.IsLowerOrEqual(windowWidthInSeconds.Value, 0))
        {
            return 0;
        }

        int count = inputValues.Count;
        // A window much wider than the whole series (count*deltaT/width below 0.001) is clamped to
        // the series length. Example: width 10 s, deltaT 0.1 s gives a window of 100 samples.
        double ratio = windowWidthInSeconds.Value / deltaT.Value;
        int slidingWindow =
            count * deltaT.Value / windowWidthInSeconds.Value < 0.001 ? count : (int)(Double.IsLowerOrEqual(Math.Ceiling(ratio), ratio) ? Math.Ceiling(ratio) : ratio);

        // A window narrower than one sample interval truncates to zero samples and yields 0.
        if (slidingWindow == 0) return 0.0;

        // initial sum
        double sum = 0;
        // The modulo wraps past the end, so a window longer than the series reuses samples from
        // the start.
        for (int i = 0; i < slidingWindow; i++)
        {
            int index = i % count;
            sum += inputValues[index];
        }

        // Values are averages over the window, not sums; with squared inputs this is the mean
        // square.
        double maxAverage = sum / slidingWindow;

        // sliding Window
        for (int i = 0; i < count; i++)
        {
            // The series is treated as cyclic: the window wraps around, so every start position,
            // including those near the end, is evaluated.
            int nextIndex = (i + slidingWindow) % count;
            sum -= inputValues[i];
            sum += inputValues[nextIndex];

            double currentAverage = sum / slidingWindow;

            if (Double.IsGreater(currentAverage, maxAverage))
            {
                maxAverage = currentAverage;
            }
        }

        return maxAverage;
    }
}
