/*
 * Turns a Pfhd value, bound as a plain double, into a 0 to 100 fill value for the progress bar of
 * the level passed as converter parameter, either a SafetyIntegrityLevel or a PerformanceLevel. A
 * new CalculationKernel derives the level the value reaches and how far into that level it lies.
 * Bars for levels ordered below the reached one fill completely, the bar of the reached level
 * fills by the kernel's fraction, and the rest stay empty.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Converter that converts a <see cref="Pfhd"/> value to a progress percentage.
    /// </summary>
    /// <remarks>
    /// Parameter must be a <see cref="SafetyIntegrityLevel"/> or <see cref="PerformanceLevel"/> value.
    /// </remarks>
    public class LevelToProgressConverter : IValueConverter
    {
        /// <summary>
        /// Converts a <see cref="Pfhd"/> to a percentage.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            const double NoProgress = 0;
            const double FullProgress = 100;

            if (value == null)
                return Binding.DoNothing;

            double pfhdValue;
            // Only a boxed double is accepted; an int or a Pfhd object leaves the target
            // unchanged.
            if (value is double val)
                pfhdValue = val;
            else
                return Binding.DoNothing;

            var pfhd = new Pfhd(pfhdValue);
            var calculationKernel = new CalculationKernel();

            switch (parameter)
            {
                case SafetyIntegrityLevel safetyIntegrityLevelFlag:
                {
                    // When the kernel yields no level, None is used and compared like any other
                    // member.
                    var safetyIntegrityLevel = calculationKernel.GetSafetyIntegrityLevel(pfhd)
                        .ValueOr(SafetyIntegrityLevel.None);

                    // Too high safety integrity level.
                    if (safetyIntegrityLevel > safetyIntegrityLevelFlag)
                        return FullProgress;

                    // Correct safety integrity level.
                    if (safetyIntegrityLevelFlag == safetyIntegrityLevel)
                        return FullProgress * calculationKernel.GetSafetyIntegrityLevelProgress(pfhd);

                    return NoProgress;
                }

                // Performance levels follow the same three-way rule, using the kernel's
                // performance-level methods.
                case PerformanceLevel performanceLevelFlag:
                {
                    var performanceLevel = calculationKernel.GetPerformanceLevel(pfhd)
                        .ValueOr(PerformanceLevel.None);

                    // Too high performance level.
                    if (performanceLevel > performanceLevelFlag)
                        return FullProgress;

                    // Correct performance level.
                    if (performanceLevelFlag == performanceLevel)
                        return FullProgress * calculationKernel.GetPerformanceLevelProgress(pfhd);

                    return NoProgress;
                }
            }

            // A parameter of any other type leaves the target unchanged.
            return Binding.DoNothing;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
