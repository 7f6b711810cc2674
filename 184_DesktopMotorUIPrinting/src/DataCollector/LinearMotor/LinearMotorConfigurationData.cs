/*
 * Gathers the option article numbers of the axis's linear motor for the printed
 * details-and-options section. CollectDetailsAndOptions starts from an empty template and builds a
 * configuration request from the axis, its motor and the linear dimensioning specifications. It
 * then runs the configuration service synchronously and appends the options that
 * ConfigurationHelper extracts from the result. If no request can be built, the template is
 * returned without options.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.Motor.UI.Printing.DataCollector.LinearMotor
{
    public class LinearMotorConfigurationData : LinearMotorDataInitializer, IConfigurationData
    {
        /// <summary>
        /// Configuration service kept by this class; the details and default-factor services go to
        /// the base initializer.
        /// </summary>
        private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }
        protected IReadOnlyProject ProjectAdapter { get; }

        public LinearMotorConfigurationData(IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> detailsService, 
                                            ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
                                            IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelection,
                                            IServiceBase<GetConfigurationInput, GetConfigurationResult> configurationService,
                                            IReadOnlyProject projectAdapter ,
                                            IConfigurationResultsProviderFactory configResultsProviderFactory,
                                            IFormatHelper formatHelper,
                                            ISizerLogging logger, 
                                            IReadOnlyAxis axis,
                                            IConfigInputBuilderFactory configInputBuilderFactory,
                                            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(detailsService, loadProviderFactory, getDefaultFactorsForSimpleSelection, configResultsProviderFactory, auxiliaryInterfacesFactory, formatHelper, logger, axis, configInputBuilderFactory)
        {
            GetConfiguration = configurationService;
            ProjectAdapter = projectAdapter;
        }

        public DetailsAndOptionsData CollectDetailsAndOptions()
        {
            // The template comes first, so the early return below still gives the caller a usable
            // object with an empty option list.
            DetailsAndOptionsData data = new EmptyConfigurationData(FormatHelper).CollectDetailsAndOptions();
            GetConfigurationInput inputConfiguration = CreateGetConfigurationInput();
            // A null input means there is no axis, no motor or no selected base type, and no
            // configuration request is made.
            if (inputConfiguration is null)
                return data;
            
            // RequestSync blocks until the configuration result arrives. Its Configuration is
            // converted into Option entries with order numbers, formatted via FormatHelper.
            List<Option>  options = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(GetConfiguration.RequestSync(inputConfiguration).Configuration, FormatHelper);
            data.OptionWMlfbs.AddRange(options);
            return data;
        }
        
        /// <summary>
        /// Returns null in three cases, checked in order so that each check guards the next
        /// dereference: no axis, no motor, or no selected base type data id.
        /// </summary>
        private GetConfigurationInput CreateGetConfigurationInput()
        {
            if (Axis is  null)
                return null;
            
            var motor = Axis.GetMotor();
            if (motor is null)
                return null;
            
            if (motor.GetSelectedBaseTypeDataId() is null)
                return null;

            var culture = FormatHelper.GetCurrentCulture();
            // Dimensioning specifications are read from the axis/motor adapters; they describe the
            // current linear sizing.
            var dimSpecs = new ServiceInputReaderFromAdapter(Axis, motor).ReadLinearDimensioningSpecifications();
            // Request is keyed by the axis id and uses the current culture; null is passed for the
            // third argument.
            var configInput = ConfigInputBuilderFactory.CreateForLinearMotor(Axis.Id, dimSpecs, null, culture);
            // Wraps the builder input with the Other use case for the configuration service.
            var getConfigInput = new GetConfigurationInput(configInput, ConfigurationUseCase.Other);
            return getConfigInput;
        }
    }
}
