using System;
using Desktop.Common.UI.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Printing.DataCollector.LinearMotor
{
    /// <summary>
    /// The Linear motor data initializer.
    /// </summary>
    public class LinearMotorDataInitializer : IDataInitialize
    {
        /// <summary>
        /// The default resolution in dpi for rendering.
        /// </summary>
        protected const double DefaultResolution = 96.0;

        /// <summary>
        /// The get linear motor details service.
        /// </summary>
        private IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> GetLinearMotorDetails { get; }

        /// <summary>
        /// The load data provider factory.
        /// </summary>
        protected ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; }

        /// <summary>
        /// The get default factors for simple selection.
        /// </summary>
        public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelection { get; }

        /// <summary>
        /// The configuration results provider factory.
        /// </summary>
        protected IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

        /// <summary>
        /// The auxiliary interfaces factory.
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        /// The format helper.
        /// </summary>
        protected IFormatHelper FormatHelper { get; }

        /// <summary>
        /// The logging service may be null; Logger then yields null and every log call through it
        /// is skipped.
        /// </summary>
        private ISizerLogging Logging { get; }

        /// <summary>
        /// The logger for printing.
        /// </summary>
        protected ISizerLogger Logger => Logging?.GetLogger("Sizer4Printing");

        /// <summary>
        /// The motor.
        /// </summary>
        protected IReadOnlyMotor Motor => Axis?.GetMotor();

        /// <summary>
        /// The axis.
        /// </summary>
        protected IReadOnlyAxis Axis { get; }

        /// <summary>
        /// The config input factory.
        /// </summary>
        protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        /// <summary>
        /// Returns if a motor is selected in configuration.
        /// </summary>
        protected bool IsMotorSelected { get; set; }

        /// <summary>
        /// The  LinearMotor details result.
        /// </summary>
        protected GetLinearMotorDetailsResult LinearMotorDetailsResult { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearMotorDataInitializer"/> class.
        /// </summary>
        /// <param name="detailsService">
        /// The details service.
        /// </param>
        /// <param name="loadProviderFactory">
        /// The load provider factory.
        /// </param>
        /// <param name="getDefaultFactorsForSimpleSelection">
        /// The get default factors for simple selection.
        /// </param>
        /// <param name="configResultsProviderFactory">
        /// The configuration results provider factory.
        /// </param>
        /// <param name="auxiliaryInterfacesFactory">
        /// The auxiliary interfaces factory.
        /// </param>
        /// <param name="formatHelper">
        /// The format helper.
        /// </param>
        /// <param name="logger">
        /// The logger.
        /// </param>
        /// <param name="axis">
        /// The axis.
        /// </param>
        /// <param name="configInputBuilderFactory">
        /// The config input factory.
        /// </param>
        protected LinearMotorDataInitializer(IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> detailsService, ILoadDataProviderForLinearMotorsFactory loadProviderFactory, IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelection, IConfigurationResultsProviderFactory configResultsProviderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory, IFormatHelper formatHelper, ISizerLogging logger, IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory)
        {
            // Dependencies are stored as given; no null checks are made here, so a missing service
            // or factory only fails later when it is used.
            GetLinearMotorDetails = detailsService;
            LoadProviderFactory = loadProviderFactory;
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            FormatHelper = formatHelper;
            Logging = logger;
            Axis = axis;
            ConfigInputBuilderFactory = configInputBuilderFactory;
        }

        /// <summary>
        /// Checks if the value is not null.
        /// </summary>
        /// <param name="value">
        /// The nullable double value.
        /// </param>
        /// <returns>
        /// The <see cref="T:Siemens.Sizer.Significance.SZDouble?"/>.
        /// </returns>
        protected static SZDouble? CheckValue(double? value)
        {
            // A missing value stays null instead of becoming a zero, so absent data can be told
            // apart from a real 0.0 in the report.
            if (!value.HasValue)
            {
                return null;
            }

            return new SZDouble(value.Value);
        }

        /// <summary>
        /// Checks if the value is not null.
        /// </summary>
        /// <param name="value">
        /// The nullable SZDouble value.
        /// </param>
        /// <returns>
        /// The <see cref="T:System.Nullable`1"/>.
        /// </returns>
        protected static SZDouble? CheckValue(SZDouble? value)
        {
            // This overload lets callers pass either double? or SZDouble? to CheckValue; an
            // SZDouble? is returned unchanged.
            return value;
        }

        /// <summary>
        /// Initializes the linear motor details result.
        /// </summary>
        public void Initialize()
        {
            // The input is built before anything else because a null input means there is no motor
            // or the data could not be built; in that case nothing below runs.
            var input = CreateGetLinearMotorDetailsInputData(Axis);

            // On an early return, IsMotorSelected and LinearMotorDetailsResult keep whatever
            // values they already had, so a previous run's details remain until Deinitialize
            // clears them.
            if (input == null)
            {
                return;
            }

            // A missing motor counts as not selected; the flag is only set once a request input
            // exists, so it always goes together with a fresh details request.
            IsMotorSelected = Motor?.IsMotorOrDriveSystemSelectedAndAvailableInDatabase() ?? false;
            // The request is made synchronously, so Initialize blocks until the service answers.
            LinearMotorDetailsResult = GetLinearMotorDetails.RequestSync(input);
        }

        /// <summary>
        /// Deinitializes the linear motor details result.
        /// </summary>
        public void Deinitialize()
        {
            // Only the result is cleared; IsMotorSelected is left as it was and is overwritten on
            // the next successful Initialize.
            LinearMotorDetailsResult = null;
        }

        /// <summary>
        /// Creates the get linear motor details input data.
        /// </summary>
        /// <param name="axis">
        /// The axis.
        /// </param>
        /// <returns>
        /// The <see cref="GetLinearMotorDetailsInput"/>.
        /// </returns>
        private GetLinearMotorDetailsInput CreateGetLinearMotorDetailsInputData(IReadOnlyAxis axis)
        {
            // Any exception while building the input is logged as a warning and turned into a null
            // input, so printing continues without motor details instead of failing the report.
            try
            {
                // The axis may be null; the null-conditional call makes a missing axis behave the
                // same as an axis without a motor.
                var motor = axis?.GetMotor();
                if (motor == null)
                {
                    return null;
                }

                // The factory reads the load used for dimensioning from the axis's load adapter;
                // the two true flags are passed through unchanged to the factory.
                var serviceInputFactory = new Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory.LinearMotorDetailsInputFactory(axis, axis.GetLoadAdapter().Load4Dimensioning, true, true, AuxiliaryInterfacesFactory.ConverterDataProviderFactory, ConfigResultsProviderFactory, LoadProviderFactory, AuxiliaryInterfacesFactory.AxisDataForMotorFactory, GetDefaultFactorsForSimpleSelection);

                // The request is keyed by the motor's selected linear base type data id.
                return serviceInputFactory.CreateGetLinearMotorDetailsInput(motor.GetSelectedLinearBaseTypeDataId());
            }
            catch (Exception e)
            {
                // The logger is resolved lazily and may be null when no logging service was
                // supplied, in which case the exception is swallowed silently.
                Logger?.Warning(e, "Exception occurred in printing");
                return null;
            }
        }
    }
}
