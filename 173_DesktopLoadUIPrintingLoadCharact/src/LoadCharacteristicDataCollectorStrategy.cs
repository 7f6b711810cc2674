/*
 * Builds the load characteristic report object for one accessor and culture by driving a collector
 * through a fixed sequence: initialize it, fill every section of the report object from its
 * getters, then deinitialize it. The strategy only works when the collector given to its
 * constructor, or set later through the property, is a LoadCharacteristicDataCollector.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.CollectorStrategies;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Cyravex.Plugin;

namespace Desktop.Load.UI.Printing.LoadCharacteristic
{
    public class LoadCharacteristicDataCollectorStrategy : IReportDataCollectorStrategy
    {
        public LoadCharacteristicDataCollectorStrategy(IBaseDataCollector dataCollector) { DataCollector = dataCollector; }
        public IBaseDataCollector DataCollector { get; set; }

        public IReportObject CollectReportData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            var dataCollector = DataCollector as LoadCharacteristicDataCollector;
            // A collector of any other type, or a null one, makes this return a null report object
            // instead of throwing.
            if (dataCollector == null) { return null; }

            // Initialize must run before the getters below are called with the same accessor and
            // culture.
            dataCollector.Initialize(accessor, culture);

            var reportObject = new LoadCharacteristicDevicePropertiesReportObject
            {
                GeneralLabels = dataCollector.GetGeneralLabels(accessor, culture),
                ChartData = dataCollector.GetChartData(accessor, culture),
                SpecialProductProperties = dataCollector.GetPropertiesData(accessor, culture),
                OverallState = dataCollector.GetOverallState(accessor, culture),
                InputParametersTable = dataCollector.GetInputParameterTableData(accessor, culture),
                FurtherLoadPointsTable = dataCollector.GetFurtherLoadPointsTableData(accessor, culture)
            };

            // Runs only after all six sections have been gathered, so it is skipped if any getter
            // throws.
            dataCollector.Deinitialize();

            return reportObject;
        }
    }
}
