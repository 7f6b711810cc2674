/*
 * Creates ControlUnitDataSource instances from three services injected once into the factory. Each
 * call returns a new data source built from the same format helper, status service and logging, so
 * the instances share those services but nothing else.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.CE.Infrastructure.Printing
{
    public class ControlUnitDataSourceFactory : IControlUnitDataSourceFactory
    {
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly ISizerLogging _sizerLogging;

        public ControlUnitDataSourceFactory( IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging)
        {
            this._formatHelper = formatHelper;
            this._statusCalculationService = statusCalculationService;
            this._sizerLogging = sizerLogging;
        }

        /// <summary>
        /// No caching: each call yields a separate instance, and any state a caller leaves on one
        /// is not seen by the next.
        /// </summary>
        public IControlUnitDataSource GetControlUnitDataSource()
        {
            return new ControlUnitDataSource(_formatHelper, _statusCalculationService, _sizerLogging);
        }
    }
}
