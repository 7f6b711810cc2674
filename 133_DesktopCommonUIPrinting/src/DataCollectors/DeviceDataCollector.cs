/*
 * Device-level collector that adds one setting to the base collector: whether article text logging
 * is enabled, taken in the constructor and kept in a protected field for derived collectors.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Desktop.Common.UI.Printing.DataCollectors
{
    public class DeviceDataCollector : BaseDataCollector, IDeviceDataCollector
    {
        #region Fields
        protected bool _isArticleTextLoggingEnabled;
        #endregion Fields
        #region Ctor
        public DeviceDataCollector(IStatusCalculationService statusCalculationService,
                       IFormatHelper formatHelper,
                       Func<Func<object>, double, byte[]> renderToByteArrayFunc,
                       ISizerLogging sizerLogging,
                       bool isArticleTextLoggingEnabled) : base(statusCalculationService, formatHelper, renderToByteArrayFunc, sizerLogging)
        {
            // Fixed for the collector's lifetime; derived load collectors always pass false.
            _isArticleTextLoggingEnabled = isArticleTextLoggingEnabled;
        }
        #endregion Ctor

    }
}
