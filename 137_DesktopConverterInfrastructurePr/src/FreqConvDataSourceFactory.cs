using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.UI.Backend.Translations;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Constants;
using Shared.Common.DomainModel.Constants.UseCase;
using Shared.Common.DomainModel.Gate;
using Shared.Common.DomainServices.Commons.Infrastructures.Commons;
using Shared.Common.DomainServices.Commons.Infrastructures.Commons.Units;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.FrequencyConverters;
using Shared.Converter.DomainModel.FrequencyConverters.Enums;
using Shared.Converter.DomainModel.GenericElements;
using Shared.Converter.DomainModel.GenericElements.BrakingUnit;
using Shared.Converter.DomainModel.GenericElements.Common;
using Shared.Converter.DomainServices.FrequencyConverters;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using SizerConstants = Shared.Common.ApplicationServices.General.ApplicationConstants.Constants;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Builds the print data source for frequency converter devices. This part holds the injected
    /// services and the construction of the configuration service input; each dependency is stored
    /// once and never reassigned.
    /// </summary>
    public class FreqConvDataSourceFactory : IFreqConvDataSourceFactory
    {
        #region Members

        private readonly IProject _project;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerStatusCalculationService _statusCalculationService;
        private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogging _sizerLogging;
        private readonly IUnitGlobalization _unitGlobalization;
        private readonly IConfigurationHelper _configurationHelper;
        private readonly IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> _getFreqConvDetails;
        private readonly IConverterDetailsInputFactoryForPrint _converterDetailsInputFactory;
        private readonly IConverterDataSourceHelper _converterDatasourceHelper;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private readonly IFreqConvArticleDescriptionFactory _freqConvArticleDescriptionFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        #endregion

        #region Constructor

        /// <summary>
        /// All dependencies come from the container. None is checked for null here, so a missing
        /// registration surfaces only when the member is first used.
        /// </summary>
        public FreqConvDataSourceFactory(
            IProject project,
            IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging sizerLogging,
            IUnitGlobalization unitGlobalization,
            IConfigurationHelper configurationHelper,
            IConverterDataSourceHelper converterDatasourceHelper,
            IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> getFreqConvDetails,
            IConverterDetailsInputFactoryForPrint converterDetailsInputFactory,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            IFreqConvArticleDescriptionFactory freqConvArticleDescriptionFactory,
            IConfigInputBuilderFactory configInputBuilderFactory)
        {
            _project = project;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;
            _sizerLogging = sizerLogging;
            _unitGlobalization = unitGlobalization;
            _configurationHelper = configurationHelper;
            _getFreqConvDetails = getFreqConvDetails;
            _converterDetailsInputFactory = converterDetailsInputFactory;
            _getConfiguration = getConfiguration;
            _freqConvArticleDescriptionFactory = freqConvArticleDescriptionFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            // The helper is assigned last although it is the seventh parameter. The order of
            // assignments has no effect, because no assignment reads another field.
            _converterDatasourceHelper = converterDatasourceHelper;
        }
        #endregion

        #region Service Input Creation

        /// <summary>
        /// Builds the input for the configuration service for one axis. The builder is keyed by the
        /// axis id and uses the culture currently set on the format helper, so text in the result
        /// follows that culture at call time. The second builder argument is passed as null. The
        /// use case WithCalculator asks for a configuration evaluated together with the calculator,
        /// as opposed to the other configuration use cases.
        /// </summary>
        private GetConfigurationInput CreateGetConfigurationServiceInputData(IReadOnlyAxis axis)
        {
            // The axis is dereferenced without a check, so a null axis throws here.
            return new(_configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, _formatHelper.CurrentCulture), ConfigurationUseCase.WithCalculator);
        }

        #endregion
    }
}
