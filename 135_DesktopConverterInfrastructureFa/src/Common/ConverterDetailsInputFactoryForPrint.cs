/*
 * Assembles a GetFreqConvDetailsInput for one axis of the project. It reads the axis's converter
 * once and derives each part from it, from the axis and from the injected factories. The parts are
 * the current product, frequency-converter data for the selected base-type order number, and a
 * config input builder in the caller's culture. They also include dimensioning specifications,
 * control mode and pulse frequency, portfolio settings, motor data, optional simple-load currents
 * and paired order numbers for gantry or main/sub setups.
 */
#nullable disable

using System.Globalization;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Factories.Common
{
    public class ConverterDetailsInputFactoryForPrint : IConverterDetailsInputFactoryForPrint
    {
        /// <summary>
        /// These dependencies are read-only, and each call to GetFreqConvDetailsInput queries the
        /// factories again by axis id.
        /// </summary>
        private readonly IReadOnlyProject _project;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private readonly IFreqConvDataFactory _freqConvDataFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
        

        public ConverterDetailsInputFactoryForPrint(IReadOnlyProject project, 
                                                    IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory, 
                                                    IFreqConvDataFactory freqConvDataFactory, 
                                                    IConfigInputBuilderFactory configInputBuilderFactory,
                                                    IDimensioningSpecificationsFactory dimensioningSpecificationsFactory)
        {
            _project = project;
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            _freqConvDataFactory = freqConvDataFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        }

        public GetFreqConvDetailsInput GetFreqConvDetailsInput(string axisId, CultureInfo culture)
        {
            // An unknown axis id returns null; otherwise the axis must have a converter, because
            // converter is used below without a null check.
            var readOnlyAxis = _project.GetAxis(axisId);

            if (readOnlyAxis == null)
            {
                return null;
            }

            var converter = readOnlyAxis.GetConverter();
            var orderNumberForConfiguration = converter.GetSelectedBaseTypeOrderNumber();
            // Null when the converter is not a frequency converter; the input is then built
            // without a current product but still from the base-type order number.
            var currentProduct = (converter as IReadOnlyFrequencyConverter)?.GetSelectedProductId();
            var freqConvData = _freqConvDataFactory.GetFreqConvData(readOnlyAxis.Id, orderNumberForConfiguration);

            // Uses the culture supplied by the caller rather than the application's current
            // culture.
            var freqConvInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(readOnlyAxis.Id, null, culture);

            DimensioningSpecifications dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(readOnlyAxis.Id);
            var converterSettings = new ConverterSettings(readOnlyAxis.GetSelectedControlMode(), converter.GetSelectedPulseFrequency());

            var freqConvPortfolioSelectionSettings = readOnlyAxis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();

            var freqConvMotorData = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(readOnlyAxis.Id);

            // Simple-load currents are filled only when no motor is selected, and stay null
            // otherwise. Either current may itself be null when the simple-load settings or their
            // values are absent.
            SimpleLoadCurrents simpleLoadCurrents = null;
            if (!readOnlyAxis.IsMotorSelected())
            {
                var converterSimpleLoadSettings = converter.GetDefineSimpleLoadSettings();
                simpleLoadCurrents = new SimpleLoadCurrents
                {
                    RequiredRmsCurrent = converterSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                    RequiredMaxCurrent = converterSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
                };
            }

            (IOrderNumbers Main, IOrderNumbers Sub) gantryConvOrderNumbersForConfiguration = default;
            // Tuple order: the first element holds this axis's converter order numbers and the
            // second the other gantry axis's. Without a gantry setup both stay null through
            // default, and a missing partner leaves only the second null.
            if (readOnlyAxis.GetLoadDistributionSettings().IsGantry())
            {
                var readOnlyAIMain = readOnlyAxis.GetOtherGantryAxis()?.GetConverter();
                gantryConvOrderNumbersForConfiguration = (converter.GetOrderNumbersForConfiguration(), readOnlyAIMain?.GetOrderNumbersForConfiguration());
            }

            (IOrderNumbers Main, IOrderNumbers Sub) mainSubOrderNumbersForConfiguration = default;
            // Same pairing for a main/sub setup; the two checks are independent, so an axis that
            // reports both setups fills both tuples.
            if (readOnlyAxis.GetLoadDistributionSettings().IsMainSub())
            {
                var readOnlyAiMain = readOnlyAxis.GetOtherMainSubAxis()?.GetConverter();
                mainSubOrderNumbersForConfiguration = (converter.GetOrderNumbersForConfiguration(), readOnlyAiMain?.GetOrderNumbersForConfiguration());
            }

            return new GetFreqConvDetailsInput(currentProduct, freqConvData, freqConvInputBuilder, dimensioningSpecifications, converterSettings, freqConvPortfolioSelectionSettings, freqConvMotorData, simpleLoadCurrents, gantryConvOrderNumbersForConfiguration, mainSubOrderNumbersForConfiguration);
        }
    }
}
