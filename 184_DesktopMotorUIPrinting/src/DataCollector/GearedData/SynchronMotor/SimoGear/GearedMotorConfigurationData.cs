/*
 * Gathers the option entries of an axis's motor configuration for printing.
 * CollectDetailsAndOptions starts from the empty-configuration result, then asks
 * CreateGetConfigurationInput for a request. That request is built only when the axis, its motor
 * and the motor's selected base type data id are all present. Otherwise the empty result is
 * returned as is. The gearbox portfolio of the axis decides whether the request builder is made
 * for a geared motor or for a plain motor, and the configuration service is then called
 * synchronously.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear
{
    /// <summary>
    /// DataInitializer for printing geared motor configuration.
    /// </summary>
    public class GearedMotorConfigurationData : GearedMotorDataInitializer, IConfigurationData
    {
        /// <summary>
        /// Configuration service called by CollectDetailsAndOptions; the axis, format helper and
        /// builder factory it works with come from the base class.
        /// </summary>
        private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }
        protected IReadOnlyProject ProjectAdapter { get; }

        /// <summary>
        /// Initializes an instance of <see cref="GearedMotorConfigurationData"/>
        /// </summary>
        /// <param name="detailsService">For loading details.</param>
        public GearedMotorConfigurationData(
            IServiceBase<GetConfigurationInput, GetConfigurationResult> configurationService,
            IReadOnlyProject projectAdapter,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IFormatHelper formatHelper,
            ISizerLogging logger,
            IReadOnlyAxis axis,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory
        )
            : base(
                  detailsService: detailsService,
                  configResultsProviderFactory: configResultsProviderFactory,
                  loadDataProviderFactory: loadDataProviderFactory,
                  formatHelper: formatHelper,
                  logger: logger,
                  axis: axis,
                  configInputBuilderFactory: configInputBuilderFactory,
                  auxiliaryInterfacesFactory: auxiliaryInterfacesFactory
            )
        {
            this.GetConfiguration = configurationService;
            this.ProjectAdapter = projectAdapter;
        }

        /// <summary>
        /// Returns the empty-configuration heading data, extended with one option/MLFB entry per
        /// option the configuration service reports for the current axis.
        /// </summary>
        public DetailsAndOptionsData CollectDetailsAndOptions()
        {
            // The empty result serves as the base, so a missing axis, motor or base type still
            // yields printable heading data with no options.
            var headingText = new EmptyConfigurationData(this.FormatHelper).CollectDetailsAndOptions();
            var configurationInput = this.CreateGetConfigurationInput();
            // A null input means no motor with a selected base type exists on this axis, so there
            // is nothing to request.
            if(configurationInput == null)
            {
                return headingText;
            }
            // Blocks until the configuration service answers; the options are then read from the
            // returned configuration.
            var configurationResult = GetConfiguration.RequestSync(configurationInput);
            var optionWithMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(configurationResult.Configuration, FormatHelper);
            // Appends rather than replaces, so any entries already in the heading data stay first.
            headingText.OptionWMlfbs.AddRange(optionWithMlfbs);
            return headingText;
        }

        /// <summary>
        /// Returns null when the axis, its motor or the motor's selected base type data id is null,
        /// and otherwise builds the request from the current culture and product type.
        /// </summary>
        private GetConfigurationInput? CreateGetConfigurationInput()
        {
            if (this.Axis == null)
            {
                return null;
            }
            var motor = this.Axis.GetMotor();
            if (motor == null)
            {
                return null;
            }
            if (motor.GetSelectedBaseTypeDataId() == null)
            {
                return null;
            }
            var culture = this.FormatHelper.GetCurrentCulture();
            DetailedConfigurationProductType detailedConfigurationProductType = DetailedConfigurationProductType.Undefined;
            if (this.Axis != null)
            {
                detailedConfigurationProductType = GetDetailedConfigurationProductType(
                    gearboxPortfolio: this.Axis.GetPortfolioSettings().GetGearBoxForPortfolio()
                );
            }
            IConfigInputBuilder configInput;
            // Only the direct-gearbox case uses the geared-motor builder. NonGearedMotor,
            // MotorForAdapterGearedMotor and Undefined all fall through to the plain motor
            // builder.
            if (detailedConfigurationProductType == DetailedConfigurationProductType.GearedMotor)
            {
                configInput = this.ConfigInputBuilderFactory.CreateForGearedMotor(
                    axisId: this.Axis!.Id,
                    input: null,
                    cultureInfo: culture
                );
            }
            else
            {
                configInput = this.ConfigInputBuilderFactory.CreateForMotor(
                    axisId: this.Axis!.Id,
                    input: null,
                    cultureInfo: culture
                );
            }
            // The builder is created with a null input, so the request rests on the axis id and
            // culture alone.
            return new GetConfigurationInput(
                configInputBuilder: configInput,
                useCase: ConfigurationUseCase.Other
            );
        }

        /// <summary>
        /// Maps the portfolio's motor-type flags to a product type. Flags are checked in order and
        /// the first true one wins: a portfolio with both the non-geared and direct-gearbox flags
        /// set gives NonGearedMotor. If no flag is set, the result stays Undefined.
        /// </summary>
        private static DetailedConfigurationProductType GetDetailedConfigurationProductType(GearboxPortfolio gearboxPortfolio)
        {
            var result = DetailedConfigurationProductType.Undefined;
            if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
            {
                result = DetailedConfigurationProductType.NonGearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
            {
                result = DetailedConfigurationProductType.GearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            {
                result = DetailedConfigurationProductType.MotorForAdapterGearedMotor;
            }
            return result;
        }
    }
}
