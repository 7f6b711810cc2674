/*
 * Abstract base for collectors of load data: it fixes the device-level article text logging flag
 * to false and leaves chart data, the load cycle table and the optional parameter table to derived
 * classes, which receive the same accessor and culture as the other getters.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Globalization;

namespace Desktop.Common.UI.Printing.DataCollectors
{
    public abstract class LoadDataCollector : DeviceDataCollector, ILoadDataCollector
    {
        #region Fields
        #endregion Fields

        #region Ctor

        /// <summary>
        /// Protected, because only derived load collectors can be constructed; the false argument
        /// switches article text logging off for all of them.
        /// </summary>
        protected LoadDataCollector(IStatusCalculationService statusCalculationService,
                                  IFormatHelper formatHelper,
                                  Func<Func<object>, double, byte[]> renderToByteArrayFunc,
                                  ISizerLogging sizerLogging
            ) : base(statusCalculationService, formatHelper, renderToByteArrayFunc, sizerLogging, false)
        {
        }

        #endregion Ctor

        public abstract ChartData GetChartData(IReadOnlyAccessor accessor, CultureInfo culture);

        public abstract PrintableTable<ILoadCycleDataRow> GetLoadCycleTableData(IReadOnlyAccessor accessor, CultureInfo culture);
        
        public abstract PrintableTable<ParameterRow> GetOptionalData(IReadOnlyAccessor accessor, CultureInfo culture);
    }
}
