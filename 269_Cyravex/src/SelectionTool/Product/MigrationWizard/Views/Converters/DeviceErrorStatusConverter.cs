/*
 * Sets the visibility of an info, warning or error indicator from rule constraint violations, so
 * that only the most severe kind present for the device is shown. The converter parameter chooses
 * which indicator is being asked about.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Converters
{
    public class DeviceErrorStatusConverter : IMultiValueConverter
    {
        /// <summary>
        /// A level is hidden whenever a more severe one exists, so Error wins over Warning and
        /// Warning wins over Info. For example, if the device has both Warning and Error
        /// violations, "Error" gives true while "Warning" and "Info" give false. An unrecognised
        /// parameter gives false.
        /// </summary>
        private static bool HasRulesOfType(object parameter, IEnumerable<RuleConstraintViolation> constraintViolations, Device migratedDevice)
        {
            // Listed once because it is scanned three times below.
            var constraintViolationsList = constraintViolations.ToList();

            var infoViolations = constraintViolationsList.Any(cv => migratedDevice == cv.Object && cv.RuleType == "Info");
            var warningViolations = constraintViolationsList.Any(cv => migratedDevice == cv.Object && cv.RuleType == "Warning");
            var errorViolations = constraintViolationsList.Any(cv => migratedDevice == cv.Object && cv.RuleType == "Error");

            var param = parameter as string;

            if (param == "Warning")
            {
                return warningViolations && !errorViolations;
            }
            else if (param == "Error")
            {
                return errorViolations;
            }
            else if (param == "Info")
            {
                return (infoViolations && !warningViolations && !errorViolations);
            }
            
            return false;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects the violations at index 0 and the solution graph at index 1. A short array
            // or a value of the wrong type yields null.
            if (values == null || values.Length < 2)
            {
                return null;
            }

            var violations = values[0] as IEnumerable<RuleConstraintViolation>;
            var solutionGraph = values[1] as ISolutionGraph;

            if (solutionGraph == null || violations == null)
            {
                return null;
            }

            // Only the first Device returned by the graph is checked.
            var device = solutionGraph.GetIdentifiables<Device>().FirstOrDefault();

             if (device == null)
             {
                 return null;
             }

              // A false result maps to Collapsed, so the indicator takes no layout space.
              return HasRulesOfType(parameter, violations, device) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
