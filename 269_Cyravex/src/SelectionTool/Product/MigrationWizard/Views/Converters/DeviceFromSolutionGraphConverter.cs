/*
 * Turns a bound SolutionGraph into a one-way display label naming its single device as "Name
 * (DeviceTypeId)".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Converters
{
    public class DeviceFromSolutionGraphConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var solutionGraph = value as SolutionGraph;
            var devices = value is SolutionGraph ? solutionGraph?.GetIdentifiables<Device>().ToList() : null;

            // A value that is not a SolutionGraph, or a graph with two or more devices, yields
            // null; a graph with no devices falls through.
            if(devices == null || devices.Count > 1)
            {
                return null;
            }

            var device = devices.FirstOrDefault();

            // With no device both parts are null and the label is " ()"; one device named Pump
            // with type id 7 gives "Pump (7)".
            return $"{device?.Name} ({device?.DeviceTypeId})";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
