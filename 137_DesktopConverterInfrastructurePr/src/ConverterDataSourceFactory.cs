/*
 * Builds the converter data source for one axis. It looks the axis up in the project and resolves
 * the data source of the DC link assigned to that axis. It then bundles the axis's converter,
 * motor module, frequency converter, dimensioning-calculator and motor dimensioning data, together
 * with the database adapter, into one ConverterDataInputs. A CPU pulse frequency limit is fetched
 * only for motor module expansion axes. Everything is handed to a new ConverterDataSource along
 * with the shared helper, formatting, status, datasheet and logging services injected at
 * construction. No state changes between calls; each call builds a fresh source.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using IAxis = Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Holds only injected services, so one instance can serve any number of axes; each call to
    /// GetConverterDataSource works from its parentAxisId alone.
    /// </summary>
    public class ConverterDataSourceFactory : IConverterDataSourceFactory
    {
        private readonly IProject _project;
        private readonly IConverterDataFactory _converterDataFactory;
        private readonly IMotorModuleDataFactory _motorModuleDataFactory;
        private readonly IFreqConvDataFactory _freqConvDataFactory;
        private readonly IConverterDimensioningCalculatorFactory _converterDimensioningCalculatorFactory;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private readonly IDBAdapterForFreqConv _freqConvDbAdapter;
        private readonly IConverterDataSourceHelper _dataSourceHelper;
        private readonly IDcLinkDataSourceFactory _dcLinkDataSourceFactory;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;
        private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogging _sizerLogging;
        private readonly Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet _downloadableDatasheet;

        /// <summary>
        /// Each of the fourteen dependencies is stored unchanged and none is used here, so a
        /// missing service shows up only when GetConverterDataSource first reaches it.
        /// </summary>
        public ConverterDataSourceFactory(IProject project,
            IDBAdapterForFreqConv freqConvDbAdapter,
            ISizerStatusCalculationService statusCalculationService, IFormatHelper formatHelper,
            Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet downloadableDatasheet,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging sizerLogging,
            IConverterDataSourceHelper dataSourceHelper,
            IConverterDataFactory converterDataFactory,
            IMotorModuleDataFactory motorModuleDataFactory,
            IFreqConvDataFactory freqConvDataFactory,
            IConverterDimensioningCalculatorFactory converterDimensioningCalculatorFactory,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            IDcLinkDataSourceFactory dcLinkDataSourceFactory,
            ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory)
        {
            _project = project;
            _converterDataFactory = converterDataFactory;
            _motorModuleDataFactory = motorModuleDataFactory;
            _freqConvDataFactory = freqConvDataFactory;
            _converterDimensioningCalculatorFactory = converterDimensioningCalculatorFactory;
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            _freqConvDbAdapter = freqConvDbAdapter;
            _dataSourceHelper = dataSourceHelper;
            _dcLinkDataSourceFactory = dcLinkDataSourceFactory;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
            _sizerLogging = sizerLogging;
            _downloadableDatasheet = downloadableDatasheet;
        }


        /// <summary>
        /// The id must name an axis in the project, because the looked-up axis is dereferenced at
        /// once. The per-axis factories receive parentAxisId, while the motor data and CPU limit
        /// lookups use axis.Id of the resolved axis.
        /// </summary>
        public IConverterDataSource GetConverterDataSource(string parentAxisId)
        {
            var axis = _project.GetAxis(parentAxisId);
           
            // The DC link source is resolved before the inputs are built and is passed to the data
            // source separately, not inside ConverterDataInputs.
            var dcLinkDataSource = _dcLinkDataSourceFactory.GetDcLinkDataSource(axis.GetAssignedDcLinkId());

            // Each factory is queried for the same axis, so all parts of the bundle describe one
            // converter; the database adapter is passed as the instance held by this factory.
            var inputs = new ConverterDataInputs(_converterDataFactory.GetConverterData(parentAxisId),
                _motorModuleDataFactory.GetMotorModuleData(parentAxisId),
                _freqConvDataFactory.GetFreqConvData(parentAxisId),
                _converterDimensioningCalculatorFactory.Create(parentAxisId),
                _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(axis.Id),
                _freqConvDbAdapter);

            // Null stands for "no CPU limit" and is passed on as such to ConverterDataSource and
            // later to the motor module input.
            ICpuPulseFrequencyLimitForConverter maxPulseFrequencyFromCpu = null;

            // Only motor module expansion axes get a CPU-derived pulse frequency limit; every
            // other axis keeps the null from above.
            if (axis.IsMotorModuleExpansion())
            {
                maxPulseFrequencyFromCpu =
                    _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axis.Id);
            }

            // The arguments combine per-call values (axis, inputs, DC link source, CPU limit) with
            // the services shared by every call.
            var converterDataSource = new ConverterDataSource(axis, inputs,
                _dataSourceHelper, dcLinkDataSource, _formatHelper, _statusCalculationService,
                maxPulseFrequencyFromCpu, _downloadableDatasheet, _sizerLogging);

            return converterDataSource;
        }
    }
}
