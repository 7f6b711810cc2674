/*
 * Shared base for the alien motor print sections. The constructor builds the motor details service
 * input from the axis's alien motor and its converter data. Initialize then sends that input to
 * the details service synchronously and keeps the result. Subclasses read IsMotorSelected,
 * AlienMotorDetailsInput, AlienMotorDetailsResult and ItemDependencies in their Collect methods.
 * Initialize must therefore run first, and Deinitialize, which drops the result, must run last.
 */
using System;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Factories.Alien;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Motor.UI.Printing.DataCollector.Alien
{
    public class AlienMotorDataInitializer : IDataInitialize
    {
        private IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> GetAlienMotorDetails { get; }
        protected IFormatHelper FormatHelper { get; }
        private ISizerLogging? Logging { get; }
        protected ISizerLogger? Logger => Logging?.GetLogger("Sizer4Printing");
        /// <summary>
        /// Read again from the axis on every access rather than cached.
        /// </summary>
        protected IReadOnlyAlienMotor? Motor => Axis?.GetAlienMotor();
        protected IReadOnlyAxis Axis { get; }

        protected bool IsMotorSelected { get; set; }

        protected GetAlienMotorDetailsResult? AlienMotorDetailsResult { get; private set; }
        protected AlienMotorDetailsAndValidateInput AlienMotorDetailsInput { get; }
        protected IAlienMotorItemDependencies ItemDependencies { get; }

        protected IConverterDataProviderFactory ConverterDataProviderFactory { get; }

        protected AlienMotorDataInitializer(IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> detailsService,
            IFormatHelper formatHelper,
            ISizerLogging logger,
            IReadOnlyAxis axis,
            IConverterDataProviderFactory converterDataProviderFactory)
        {
            // Assignment order matters: CreateAlienMotorDetailsAndValidateInputData reads Axis,
            // Motor and ConverterDataProviderFactory, so they must be set before it runs.
            GetAlienMotorDetails = detailsService;
            FormatHelper = formatHelper;
            Logging = logger;
            Axis = axis;
            ConverterDataProviderFactory = converterDataProviderFactory;
            AlienMotorDetailsInput = CreateAlienMotorDetailsAndValidateInputData();
            // Item dependencies decide which optional motor data items a section prints, such as
            // stall current or frequency at maximum speed.
            ItemDependencies = new AlienMotorItemDependenciesFactory().Create(Motor);
        }


        protected static SZDouble? CheckValue(SZDouble? value) => value;

        public void Initialize()
        {
            // When building the input failed, IsMotorSelected stays false and the result stays
            // null, which makes the guarded sections print empty.
            if (AlienMotorDetailsInput == null)
            {
                return;
            }

            // A missing motor counts as not selected.
            IsMotorSelected = Motor?.IsMotorSelected() ?? false;
            // Blocks until the details service answers; the result is kept until Deinitialize.
            AlienMotorDetailsResult = GetAlienMotorDetails.RequestSync(AlienMotorDetailsInput);
        }

        public void Deinitialize()
        {
            AlienMotorDetailsResult = null;
        }

        private AlienMotorDetailsAndValidateInput? CreateAlienMotorDetailsAndValidateInputData()
        {
            // Any failure while gathering feature, product, requirement, converter or safety data
            // is logged as a warning and yields a null input.
            try
            {
                var converterData = ConverterDataProviderFactory.GetConverterDataProvider(Axis.Id);

                AlienMotorDetailsAndValidateInput input = new(
                    AlienServiceInputFactory.GetActiveFeatureInfo(Motor!),
                    AlienServiceInputFactory.GetProductData(Motor!),
                    AlienServiceInputFactory.GetApplicationRequirements(Motor!),
                    converterData,
                    AlienServiceInputFactory.GetPortfolioSafetySettings(Axis));

                return input;
            }
            catch (Exception exception)
            {
                Logger?.Warning(exception, "Exception occurred in printing");
                return null;
            }
        }
    }
}
