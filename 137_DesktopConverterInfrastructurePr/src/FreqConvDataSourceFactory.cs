using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
// using Desktop.Common.UI.Backend.Translations; -- no part declares this namespace and nothing here uses it
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
// using Shared.Common.DomainModel.Constants; -- no part declares this namespace and nothing here uses it
// using Shared.Common.DomainModel.Constants.UseCase; -- no part declares this namespace and nothing here uses it
// using Shared.Common.DomainModel.Gate; -- no part declares this namespace and nothing here uses it
// using Shared.Common.DomainServices.Commons.Infrastructures.Commons; -- no part declares this namespace and nothing here uses it
// using Shared.Common.DomainServices.Commons.Infrastructures.Commons.Units; -- no part declares this namespace and nothing here uses it
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
// using Shared.Converter.DomainModel.FrequencyConverters; -- no part declares this namespace and nothing here uses it
// using Shared.Converter.DomainModel.FrequencyConverters.Enums; -- no part declares this namespace and nothing here uses it
// using Shared.Converter.DomainModel.GenericElements; -- no part declares this namespace and nothing here uses it
// using Shared.Converter.DomainModel.GenericElements.BrakingUnit; -- no part declares this namespace and nothing here uses it
// using Shared.Converter.DomainModel.GenericElements.Common; -- no part declares this namespace and nothing here uses it
// using Shared.Converter.DomainServices.FrequencyConverters; -- no part declares this namespace and nothing here uses it
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
// using SizerConstants = Shared.Common.ApplicationServices.General.ApplicationConstants.Constants; -- no part declares this type and nothing here uses it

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

        #region Data Source

        /// <summary>
        /// The frequency converter data source of the axis: its product, the details and configuration of the
        /// converter, the article description, the converter's ambient conditions and the output frequency the motor
        /// needs. An unknown axis gives no data source.
        /// </summary>
        public Desktop.Common.Infrastructure.PrintingModule.Interfaces.IFreqConvDataSource GetFreqConvDataSource(string parentAxisId, bool isArticleTextLoggingEnabled)
        {
            IReadOnlyAxis axis = _project.GetAxis(parentAxisId);
            if (axis == null)
            {
                return null;
            }

            var logger = isArticleTextLoggingEnabled ? _sizerLogging.GetLogger(nameof(FreqConvDataSourceFactory)) : null;
            return new FreqConvDataSource(
                axis.GetProduct(Shared.Common.DomainModel.Commons.Enums.ProductType.FrequencyConverter),
                _formatHelper,
                _statusCalculationService,
                _sizerLogging,
                _unitGlobalization,
                _configurationHelper,
                _converterDatasourceHelper,
                axis.IsConverterSelected(),
                _getFreqConvDetails,
                _converterDetailsInputFactory.GetFreqConvDetailsInput(parentAxisId, _formatHelper.CurrentCulture),
                _getConfiguration,
                CreateGetConfigurationServiceInputData(axis),
                _freqConvArticleDescriptionFactory.GetArticleDescription4FreqConv(parentAxisId, logger),
                axis.GetPortfolioSettings()?.GetAmbientConditions4FrequencyConverter(),
                axis.GetMotor()?.GetRequiredOutputFrequency());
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
            return new(_configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, _formatHelper.CurrentCulture), ConfigurationUseCase.Other);
        }

        #endregion
    }
}
