/*
 * Produces one report object for a device accessor. It asks the factory for a collector,
 * initializes it with the accessor and culture, and takes the report from it only if it is one of
 * two known collector types. It then deinitializes the collector and returns the report.
 */
using Desktop.Common.UI.Printing.CollectorStrategies;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Motor.UI.Printing.DataCollector;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using System.Globalization;

namespace Desktop.Motor.UI.Printing
{

    public sealed class MotorOrDriveSystemDataCollectorStrategy : IReportDataCollectorStrategy
    {
        #region Properties

        /// <summary>
        /// Replaced on every CollectReportData call, so between calls it holds the collector from
        /// the most recent report.
        /// </summary>
        public IBaseDataCollector? DataCollector { get; set; }

        public MotorOrDriveSystemDataCollectorFactory MotorOrDriveSystemDataCollectorFactory { get; set; }
        #endregion

        #region Construction

        public MotorOrDriveSystemDataCollectorStrategy(MotorOrDriveSystemDataCollectorFactory motorOrDriveSystemDataCollectorFactory)
        {
            MotorOrDriveSystemDataCollectorFactory = motorOrDriveSystemDataCollectorFactory;
        }

        #endregion

        #region Methods

        public IReportObject? CollectReportData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (accessor is not IReadOnlyDevice device)
            {
                // Accessors that are not devices produce no report and never reach the factory.
                return null;
            }

            if (culture == null)
            {
                // A missing culture falls back to English.
                culture = CultureInfo.GetCultureInfo("en");
            }

            (DataCollector, _) = MotorOrDriveSystemDataCollectorFactory.CreateDataCollector(device);
            IReportObject? reportObject = null;
            DataCollector.Initialize(accessor, culture);
            // A collector of any other type still gets initialized and deinitialized, but the
            // method then returns null; the factory's logging flag is discarded above.
            if (DataCollector is MotorOrDriveSystemDataCollector iDataCollector)
                reportObject = iDataCollector.GetReport(accessor, culture);
            else if (DataCollector is AbstractMotorOrDriveSystemDataCollector dataCollector)
                 reportObject = dataCollector.GetReport(accessor, culture);
            DataCollector.Deinitialize();
            return reportObject;
        }
        #endregion
    }
}
