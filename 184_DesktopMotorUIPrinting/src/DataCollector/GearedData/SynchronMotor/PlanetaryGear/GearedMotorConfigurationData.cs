/*
 * Collects the option entries of an axis's motor configuration for printing. It starts from empty
 * configuration data, builds a configuration request for the axis's motor, and sends it
 * synchronously through the injected configuration service. The options taken from the result are
 * appended to that data. If the axis, its motor or the motor's selected base type is missing, no
 * request is built and the empty data is returned unchanged. The request builder is chosen by
 * whether the axis's gearbox portfolio classes the motor as geared.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.PlanetaryGear
{
    public class GearedMotorConfigurationData : GearedMotorDataInitializer, IConfigurationData, IDataInitialize
    {
        /// <summary>
        /// Configuration service; it is called only from CollectDetailsAndOptions, once per call.
        /// </summary>
        private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }
        protected IReadOnlyProject ProjectAdapter { get; }


        public GearedMotorConfigurationData(IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService, IServiceBase<GetConfigurationInput, GetConfigurationResult> configurationService, IReadOnlyProject projectAdapter, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IFormatHelper formatHelper, ISizerLogging logger, Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory, Desktop.Motor.Infrastructure.Adapter.Interfaces.IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(detailsService, configResultsProviderFactory, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
        {
            GetConfiguration = configurationService;
            ProjectAdapter = projectAdapter;
        }

        public DetailsAndOptionsData CollectDetailsAndOptions()
        {
            // The result starts from the empty data, so callers get the same shape whether or not
            // a configuration can be requested.
            DetailsAndOptionsData dataC = new EmptyConfigurationData(FormatHelper).CollectDetailsAndOptions();

            GetConfigurationInput getConfigurationInput = CreateGetConfigurationInput();

            // A null input means no axis, no motor, or no selected base type, so there is nothing
            // to look up.
            if (getConfigurationInput == null)
            {
                return dataC;
            }

            // This call blocks until the service answers, and the helper converts the returned
            // configuration using the current format settings.
            List<Option> optionMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(
                GetConfiguration.RequestSync(getConfigurationInput).Configuration, FormatHelper);
            // The options are appended, so any entries already in the empty data stay ahead of
            // them.
            dataC.OptionWMlfbs.AddRange(optionMlfbs);

            return dataC;
        }

        /// <summary>
        /// Returns null as soon as a prerequisite is missing; otherwise it builds a request for the
        /// axis's Id in the current culture.
        /// </summary>
        private GetConfigurationInput CreateGetConfigurationInput()
        {
            if (Axis == null)
            {
                return null;
            }

            Shared.Motor.Infrastructure.Adapter.Interfaces.IReadOnlyMotor motor = Axis.GetMotor();

            if (motor == null)
            {
                return null;
            }

            // The configuration is only requested once the motor has a selected base type.
            if (motor.GetSelectedBaseTypeDataId() == null)
            {
                return null;
            }

            System.Globalization.CultureInfo culture = FormatHelper.GetCurrentCulture();

            // no contacts for motors, as geared motors hidden as well
            IEnumerable<IConfigInputFromController> contacts = null;

            DetailedConfigurationProductType detailedConfigurationProductType = DetailedConfigurationProductType.Undefined;
            if (Axis != null)
            {
                detailedConfigurationProductType =
                    GetDetailedConfigurationProductType(Axis.GetPortfolioSettings().GetGearBoxForPortfolio());
            }

            IConfigInputBuilder configInputBuilder;
            // Any other result, including Undefined and NonGearedMotor, falls back to the plain
            // motor builder.
            if (detailedConfigurationProductType == DetailedConfigurationProductType.GearedMotor)
            {
                configInputBuilder =
                    ConfigInputBuilderFactory.CreateForGearedMotor(Axis.Id, contacts, culture);
            }
            else
            {
                configInputBuilder = ConfigInputBuilderFactory.CreateForMotor(Axis.Id, contacts, culture);
            }

            // Both builder kinds are wrapped with the same use case.
            GetConfigurationInput getConfigurationInput =
                new GetConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
            return getConfigurationInput;
        }

        /// <summary>
        /// The flags are tested in order and the first true one wins. A portfolio marked as both
        /// non-geared and direct gearbox yields NonGearedMotor. Direct and adapter gearbox motors
        /// both map to GearedMotor, and a portfolio with no flag set stays Undefined.
        /// </summary>
        private static DetailedConfigurationProductType
            GetDetailedConfigurationProductType(GearboxPortfolio gearboxPortfolio)
        {
            DetailedConfigurationProductType detailedConfigurationProductType =
                DetailedConfigurationProductType.Undefined;
            if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
            {
                detailedConfigurationProductType = DetailedConfigurationProductType.NonGearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
            {
                detailedConfigurationProductType = DetailedConfigurationProductType.GearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            {
                detailedConfigurationProductType = DetailedConfigurationProductType.GearedMotor;
            }

            return detailedConfigurationProductType;
        }
    }
}
