using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Ui.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters
{
    /// <summary>
    /// Converter that converts <see cref="SafetyIntegrityLevel"/> to a <see cref="ProgressBarStatus"/> value.
    /// </summary>
    public class RequiredLevelConverter : IMultiValueConverter
    {
        /// <summary>
        /// Expects the local level, the calculated level and a double progress. The two levels must
        /// be of the same kind, so mixed SIL and PL inputs leave the target unchanged.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length != 3)
                return Binding.DoNothing;

            if (values[0] is SafetyIntegrityLevel)
            {
                // The progress is only type-checked, but a missing or non-double progress still
                // blocks the result.
                if (!(values[1] is SafetyIntegrityLevel) ||
                    !(values[2] is double progress))
                    return Binding.DoNothing;

                // Enum order decides the status. A local level equal to or above the calculated
                // one is Normal, and a lower one is Critical.
                var loccalriNor = (SafetyIntegrityLevel)values[0];
                var calculatedLevel = (SafetyIntegrityLevel)values[1];
                
                // Local level is equal or higher than calculated level.
                if (loccalriNor >= calculatedLevel)
                    return ProgressBarStatus.Ok;

                // Local level is lower than calculated level, critical error.
                return ProgressBarStatus.Error;
            }

            if (values[0] is PerformanceLevel)
            {
                if (!(values[1] is PerformanceLevel) ||
                    !(values[2] is double progress))
                    return Binding.DoNothing;

                var loccalriNor = (PerformanceLevel)values[0];
                var calculatedLevel = (PerformanceLevel)values[1];
                
                // Local level is equal or higher than calculated level.
                if (loccalriNor >= calculatedLevel)
                    return ProgressBarStatus.Ok;

                // Local level is lower than calculated level, critical error.
                return ProgressBarStatus.Error;
            }

            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return targetTypes.Select(t => Binding.DoNothing).ToArray();
        }
    }
}
