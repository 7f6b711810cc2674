/*
 * Prepares service inputs for the frequency converter and motor module detail services and renders
 * product images for print output. GetFreqConvDetails and GetMoMoDetails each build a strongly
 * typed input from the axis, its converter and the ConverterDataInputs bundle, then call the
 * matching service synchronously. On any exception, whether from building the input or from the
 * service, they log it and return null, so callers must cope with a null result. Both input
 * builders gather the same parts: a culture-specific config input builder, dimensioning
 * specifications, control mode and pulse frequency, portfolio selection settings, simple load
 * currents when no motor is selected, and order-number pairs for gantry and main/sub load
 * distribution. The three image methods map a product to an image id and render it to bytes.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.ConfigurationEngineInterface;
using IReadOnlyConverter = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter;
// using IReadOnlyOperatingInputVoltages = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyOperatingInputVoltages; -- no part declares this type and nothing here uses it
// using IReadOnlyConverterAmbientConditions = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverterAmbientConditions; -- no part declares this type and nothing here uses it
// using OperatingConditions = Shared.Converter.DomainModel.Common.OperatingConditions; -- no part declares this type and nothing here uses it
// using IReadOnlyOperatingOutputVoltage = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyOperatingOutputVoltage; -- no part declares this type and nothing here uses it
using SimpleLoadCurrents = Shared.Converter.DomainModel.Common.SimpleLoadCurrents;
using IReadOnlyConverterSimpleLoadSettings = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverterSimpleLoadSettings;
// using OperatingModes = Shared.Converter.DomainModel.Common.OperatingModes; -- no part declares this type and nothing here uses it
// using IReadOnlyOperatingModes = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyOperatingModes; -- no part declares this type and nothing here uses it
using IReadOnlyFrequencyConverter = Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter.IReadOnlyFrequencyConverter;
using IReadOnlyMotorModule = Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IReadOnlyMotorModule;
using Shared.Converter.DomainModel.MotorModule;
using IReadOnlyBaseConverter = Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyBaseConverter;
using ConverterSettings = Shared.Converter.DomainModel.Common.ConverterSettings;
using DimensioningSpecifications = Shared.Converter.DomainModel.Common.DimensioningSpecifications;
using IMotorModuleDataFactory = Shared.Converter.Infrastructure.Factories.Interfaces.IMotorModuleDataFactory;
using ICpuPulseFrequencyLimitForConverter = Shared.Converter.DomainServices.Interfaces.Common.ICpuPulseFrequencyLimitForConverter;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Keeps no per-call state; every method works only from its arguments and the injected
    /// services.
    /// </summary>
    public class ConverterDataSourceHelper : IConverterDataSourceHelper
    {
        /// <summary>
        /// Service that receives the input built by GetFreqConvDetailsInput; it is called through
        /// RequestSync only.
        /// </summary>
        private readonly IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> _fcDetailsService;

        /// <summary>
        /// Service that receives the input built by GetMoMoDetailsInput.
        /// </summary>
        private readonly IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>
            _moMoDetailsService;

        private readonly ISS_GetImageId _getImageService;

        private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogging _sizerLogging;
        private readonly IFormatHelper _formatHelper;
        private readonly IMotorModuleDataFactory _motorModuleDataFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
        /// <summary>
        /// Shared by both catch blocks, so a logged failure does not say whether the frequency
        /// converter or the motor module path failed; only the exception itself tells them apart.
        /// </summary>
        private const string LogMessage = "Exception occured during gathering converter details";

        public ConverterDataSourceHelper(
            IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> fcDetailsService,
            IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>
                moMoDetailsService,
            ISS_GetImageId getImageService,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging sizerLogging,
            IFormatHelper formatHelper,
            IMotorModuleDataFactory motorModuleDataFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory)
        {
            _fcDetailsService = fcDetailsService;
            _moMoDetailsService = moMoDetailsService;
            _getImageService = getImageService;
            _sizerLogging = sizerLogging;
            _formatHelper = formatHelper;
            _motorModuleDataFactory = motorModuleDataFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        }

        /// <summary>
        /// The try block also covers input building, so a failure while reading axis or converter
        /// settings is logged and turned into a null result, just like a service failure.
        /// </summary>
        public GetFreqConvDetailsResult GetFreqConvDetails(IReadOnlyAxis axis, IReadOnlyConverter converter, ConverterDataInputs converterDataInputs)
        {
            try
            {
                var input = GetFreqConvDetailsInput(axis, converter, converterDataInputs);
                var result = _fcDetailsService.RequestSync(input);
                return result;
            }
            catch (Exception exception)
            {
                // A logger named after this class is requested on each failure rather than cached
                // in a field.
                _sizerLogging.GetLogger(nameof(ConverterDataSourceHelper))
                            .Error(exception, LogMessage);
                return null;
            }
        }

        public GetMotorModuleDetailsResult GetMoMoDetails(IReadOnlyAxis axis, ConverterDataInputs converterDataInputs, ICpuPulseFrequencyLimitForConverter maxPulseFrequencyFromCpu)
        {
            try
            {
                var input = GetMoMoDetailsInput(axis, converterDataInputs, maxPulseFrequencyFromCpu);
                var result = _moMoDetailsService.RequestSync(input);
                return result;
            }
            catch (Exception exception)
            {
                _sizerLogging.GetLogger(nameof(ConverterDataSourceHelper))
                            .Error(exception, LogMessage);
                return null;
            }
        }

        /// <summary>
        /// The three image methods differ only in which ArticleImageProvider lookup maps the
        /// product to an image id; the image is fetched lazily inside the lambda handed to
        /// RenderToByteArray, with the fixed argument 96d.
        /// </summary>
        public byte[] GetProductImageForFreqConv(IReadOnlyProduct product)
        {
            var imageId = ArticleImageProvider.GetArticleImageIdForFrequencyConverter(product, _getImageService);
            var renderedImage = _formatHelper.RenderToByteArray(() => _formatHelper.GetImage(imageId), 96d);
            return renderedImage;
        }

        public byte[] GetProductImageForMotorModule(IReadOnlyProduct product)
        {
            var imageId = ArticleImageProvider.GetArticleImageIdForMotorModule(product, _getImageService);
            var renderedImage = _formatHelper.RenderToByteArray(() => _formatHelper.GetImage(imageId), 96d);
            return renderedImage;
        }

        public byte[] GetProductImageForLineModule(IReadOnlyProduct product)
        {
            var imageId = ArticleImageProvider.GetArticleImageIdForLineModule(product, _getImageService);
            var renderedImage = _formatHelper.RenderToByteArray(() => _formatHelper.GetImage(imageId), 96d);
            return renderedImage;
        }


        /// <summary>
        /// This method puts the inputs needed for the service layer in the strongly typed inputs class.
        /// </summary>
        /// <param name="axis">The current axis</param>
        /// <param name="converter">The current converter</param>
        /// <param name="converterDataInputs">The input settings param store</param>
        /// <returns>Returns a strongly typed input for freq converter SS call.</returns>
        private GetFreqConvDetailsInput GetFreqConvDetailsInput(IReadOnlyAxis axis, IReadOnlyConverter converter, ConverterDataInputs converterDataInputs)
        {
            // Only a frequency converter yields a product id; any other converter type, or a null
            // converter, passes null to the service input.
            var directFreqConverterProductId = (converter as IReadOnlyFrequencyConverter)?.GetSelectedProductId();

            // The builder is keyed by axis id and the formatter's current culture; the second
            // argument is always null here.
            var configInputBuilder =
                _configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, _formatHelper.CurrentCulture);
            var dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(axis.Id);
            var controlMode = axis.GetSelectedControlMode();
            // Here the pulse frequency comes from the converter, whereas the motor module path
            // reads it from the axis; with a null converter the settings carry a null pulse
            // frequency.
            var settings = new ConverterSettings(controlMode, converter?.GetSelectedPulseFrequency());
            var settings1 = axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();
            SimpleLoadCurrents simpleLoadCurrents = null;
            // Simple load currents only matter when the axis has no motor. The object is still
            // created when the converter is not a frequency converter, but then both currents are
            // null.
            if (axis.IsMotorSelected() is false)
            {
                var defineSimpleLoadSettings = (converter as IReadOnlyFrequencyConverter)?.GetDefineSimpleLoadSettings();
                simpleLoadCurrents = new SimpleLoadCurrents
                {
                    RequiredRmsCurrent = defineSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                    RequiredMaxCurrent = defineSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
                };
            }

            (IOrderNumbers, IOrderNumbers) referenceConverterData = (null, null);
            // For a gantry axis the pair is (this converter's order numbers, the other gantry axis
            // converter's order numbers); either side can be null if a converter or the partner
            // axis is missing.
            if (axis.GetLoadDistributionSettings().IsGantry())
            {
                var otherGantryAxis = axis.GetOtherGantryAxis()?.GetConverter();
                referenceConverterData = (
                    converter?.GetOrderNumbersForConfiguration(),
                    otherGantryAxis?.GetOrderNumbersForConfiguration()
                );
            }

            (IOrderNumbers, IOrderNumbers) mainSubConverterData = (null, null);
            // Checked independently of the gantry case, so if both load distribution flags were
            // true, both pairs would be filled. If neither is true, both stay (null, null).
            if (axis.GetLoadDistributionSettings().IsMainSub())
            {
                var otherMainSubAxis = axis.GetOtherMainSubAxis()?.GetConverter();
                mainSubConverterData = (
                    converter?.GetOrderNumbersForConfiguration(),
                    otherMainSubAxis?.GetOrderNumbersForConfiguration()
                );
            }

            // The frequency converter data and motor dimensioning data come from the prebuilt
            // ConverterDataInputs, while the other parts were just read from the axis.
            var input = new GetFreqConvDetailsInput(directFreqConverterProductId,
                                converterDataInputs.FreqConvData,
                                configInputBuilder, dimensioningSpecifications, settings, settings1,
                                converterDataInputs.MotorDataForConverterDimensioning,
                                simpleLoadCurrents, referenceConverterData, mainSubConverterData);
            return input;
        }

        private GetMotorModuleDetailsInput GetMoMoDetailsInput(IReadOnlyAxis axis, ConverterDataInputs converterDataInputs, ICpuPulseFrequencyLimitForConverter maxPulseFrequencyFromCpu)
        {
            // Unlike the frequency converter path, the converter is taken from the axis itself
            // rather than passed in.
            var converter = axis.GetConverter();

            var selectedProductOrderNumber = converter?.GetSelectedBaseTypeOrderNumber();

            // Falls back from the converter's base type order number to the axis's combi motor
            // module order number, then to an empty string. For example, with no converter and no
            // combi number, the input gets "", never null.
            if (selectedProductOrderNumber is null)
            {
                selectedProductOrderNumber = axis.GetCombiMotorModuleOrderNumber() ?? string.Empty;
            }

            var configInputBuilder =
                _configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, _formatHelper.CurrentCulture);
            var dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(axis.Id);
            var controlMode = axis.GetSelectedControlMode();
            // The pulse frequency is read from the axis, so this path does not depend on the
            // converter being present.
            var pulseFrequency = axis.GetSelectedPulseFrequency();

            var settings = new ConverterSettings(controlMode, pulseFrequency);
            var settings1 = axis.GetPortfolioSettings().GetMotorModulePortfolioSelectionSettings();

            SimpleLoadCurrents simpleLoadCurrents = null;

            if (axis.IsMotorSelected() is false)
            {
                // Only a motor module converter supplies the simple load settings; otherwise both
                // required currents stay null.
                var defineSimpleLoadSettings = (converter as IReadOnlyMotorModule)?.GetDefineSimpleLoadSettings();
                simpleLoadCurrents = new SimpleLoadCurrents
                {
                    RequiredRmsCurrent = defineSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                    RequiredMaxCurrent = defineSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
                };
            }

            (IOrderNumbers, IOrderNumbers) referenceConverterData = (null, null);
            if (axis.GetLoadDistributionSettings().IsGantry())
            {
                var otherGantryAxis = axis.GetOtherGantryAxis()?.GetConverter();
                referenceConverterData = (
                    converter?.GetOrderNumbersForConfiguration(),
                    otherGantryAxis?.GetOrderNumbersForConfiguration()
                );
            }

            (IOrderNumbers, IOrderNumbers) mainSubConverterData = (null, null);
            if (axis.GetLoadDistributionSettings().IsMainSub())
            {
                var otherMainSubAxis = axis.GetOtherMainSubAxis()?.GetConverter();
                mainSubConverterData = (
                    converter?.GetOrderNumbersForConfiguration(),
                    otherMainSubAxis?.GetOrderNumbersForConfiguration()
                );
            }

            // Motor module data is fetched again from the factory for axis.Id instead of being
            // taken from converterDataInputs. The fixed string.Empty and true arguments and the
            // possibly null CPU limit are passed as given.
            var input = new GetMotorModuleDetailsInput(
                            new MotorModuleCalculationsInput(
                                    selectedProductOrderNumber,
                                    _motorModuleDataFactory.GetMotorModuleData(axis.Id),
                                    converterDataInputs.MotorDataForConverterDimensioning,
                                    configInputBuilder, dimensioningSpecifications, settings, settings1,
                                    string.Empty, simpleLoadCurrents, true,
                                    maxPulseFrequencyFromCpu, referenceConverterData, mainSubConverterData));
            return input;
        }
    }
}
