/*
 * Frequency converter form of the validate-converter broker strategy: it resolves the converter
 * through the axis, names the axis id that makes the base class look the converter up again, and
 * gathers every input the validation needs. GetInputData pulls from the current converter, the
 * axis and four factories keyed by the axis id. Most lookups are null-conditional, so a missing
 * converter or axis gives null or default parts in the input rather than an exception.
 * IsCalculationNecessary lets a calculation run only once a converter has been resolved.
 */
using Desktop.Converter.Infrastructure.Broker.Common;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv
{
    public class ValidateFreqConvBrokerStrategy : BaseValidateConverterBrokerStrategy<ValidateFreqConvInput, ValidateFreqConvResult>
    {
        private readonly ISizerGlobalization _globalization;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private readonly IFreqConvDataFactory _freqConvDataFactory;
        private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;

        /// <summary>
        /// Builds a new one-element set on every read; the base class reads it when registering and
        /// when checking each axis notification batch.
        /// </summary>
        protected override HashSet<int> ConverterCreatedOrRemovedNotifications => new()
                                                                                  {
                                                                                      20003
                                                                                  };

        public ValidateFreqConvBrokerStrategy(IChangeObserver changeObserver,
                                              IAxis axis,
                                              ISizerGlobalization globalization,
                                              IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
                                              IFreqConvDataFactory freqConvDataFactory,
                                              IConfigInputBuilderFactory configInputBuilderFactory,
                                              IDimensioningSpecificationsFactory dimensioningSpecificationsFactory)
                                              : base(changeObserver, axis, configInputBuilderFactory)
        {
            _globalization = globalization;
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            _freqConvDataFactory = freqConvDataFactory;
            _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        }

        public override ValidateFreqConvInput GetInputData()
        {
            // freqConv is null both when no converter is resolved and when the resolved converter
            // does not implement IFrequencyConverter.
            IFrequencyConverter freqConv = Converter as IFrequencyConverter;
            string baseOrderNumber = Converter?.GetSelectedBaseTypeOrderNumber();
            FreqConvProductId productId = freqConv?.GetSelectedProductId();
            // The base order number passed here may be null when no converter is resolved.
            var freqConvData = _freqConvDataFactory.GetFreqConvData(Axis?.Id, baseOrderNumber);

            var culture = _globalization.GetCurrentCulture();
            var configInputBuilder = ConfigInputBuilderFactory.GetFreqConvInputBuilder(Axis?.Id, null, culture);
            var dimSpecs = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(Axis?.Id);

            // Control mode falls back to its type's default when Axis is null, and pulse frequency
            // is null without a frequency converter.
            ConverterSettings converterSettings = new(Axis?.GetSelectedControlMode() ?? default, freqConv?.GetSelectedPulseFrequency());
            // The null-conditional short-circuits the whole chain, so portfolioSettings is null
            // when Axis is null.
            FreqConvPortfolioSelectionSettings portfolioSettings = Axis?.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();
            var motorData4ConverterDimensioning = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(Axis?.Id);

            SimpleLoadCurrents simpleLoadCurrents = null;
            // Comparing with false means a null Axis also leaves simpleLoadCurrents null; only an
            // axis reporting no selected motor gets load currents.
            if (Axis?.IsMotorSelected() == false)
            {
                var defineSimpleLoadSettings = freqConv?.GetDefineSimpleLoadSettings();
                // For example, with no motor selected and no simple load settings, this still
                // creates an object whose two currents are both null.
                simpleLoadCurrents = new SimpleLoadCurrents()
                {
                    RequiredRmsCurrent = defineSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                    RequiredMaxCurrent = defineSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
                };
            }

            // False when Axis is null, through the null-coalescing fallback.
            bool isGroupdriveSelected = Axis?.GetLoadDistributionSettings().GetGroupDriveSelection() ?? false;

            (IOrderNumbers mainOrderNumbers, IOrderNumbers subOrderNumbers) gantryOrderNumbers = default;
            // For a gantry, the tuple pairs this converter's order numbers (main) with those of
            // the other gantry axis's converter (sub); otherwise both stay null.
            if (Axis?.GetLoadDistributionSettings().IsGantry() == true)
            {
                var gantryConverter = Axis.GetOtherGantryAxis()?.GetConverter();
                gantryOrderNumbers = (freqConv?.GetOrderNumbersForConfiguration(), gantryConverter?.GetOrderNumbersForConfiguration());
            }

            (IOrderNumbers mainOrderNumbers, IOrderNumbers subOrderNumbers) mainSubOrderNumbers = default;
            // Same pairing for main/sub distribution, using the other main/sub axis's converter as
            // the second element.
            if (Axis?.GetLoadDistributionSettings().IsMainSub() == true)
            {
                IReadOnlyConverter mainSubConverter = Axis.GetOtherMainSubAxis()?.GetConverter();
                mainSubOrderNumbers = (freqConv?.GetOrderNumbersForConfiguration(), mainSubConverter?.GetOrderNumbersForConfiguration());
            }

            // Arguments are positional, so their order must match the ValidateFreqConvInput
            // constructor.
            return new ValidateFreqConvInput(productId,
                                             freqConvData,
                                             configInputBuilder,
                                             dimSpecs,
                                             converterSettings,
                                             portfolioSettings,
                                             motorData4ConverterDimensioning,
                                             simpleLoadCurrents,
                                             isGroupdriveSelected,
                                             gantryOrderNumbers,
                                             mainSubOrderNumbers);
        }

        public override bool IsCalculationNecessary()
        {
            // Depends only on a converter being present; motor state and settings are not
            // consulted here.
            return Converter is not null;
        }

        protected override IConverter GetConverterFromAxis()
        {
            // Called by the base class at registration and whenever a converter creation or
            // removal id arrives for the axis.
            return Axis.GetFrequencyConverter();
        }
    }
}
