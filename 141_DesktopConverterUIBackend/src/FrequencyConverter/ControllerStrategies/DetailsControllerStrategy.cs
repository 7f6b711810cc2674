/*
 * Builds the details input for a frequency converter, either for a product the user picked from
 * the base type list or for the product currently selected on the axis's converter. GetInputData
 * gathers converter data, control settings, dimensioning specifications, portfolio settings and
 * motor data from factories keyed by the axis id. It adds simple load currents when no motor is
 * chosen, and partner order numbers for gantry or main-sub setups.
 * SetFreqConvProductIdToShowDetails stores the picked id and asks the base class to recompute;
 * GetConverter supplies the axis frequency converter that the base exposes as Converter.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

public class DetailsControllerStrategy(IChangeObserver changeObserver, IReadOnlyAxis axis, ISizerGlobalization globalization
    , IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory
    , IFreqConvDataFactory converterDataFactory, IConfigInputBuilderFactory configInputBuilderFactory
    , IDimensioningSpecificationsFactory dimensioningSpecificationsFactory)
    : BaseDetailsControllerStrategy<GetFreqConvDetailsInput, GetFreqConvDetailsResult>(changeObserver, axis)
{
    /// <summary>
    /// Set to true by SetFreqConvProductIdToShowDetails and cleared on the next GetInputData, so a
    /// picked product is used for exactly one build.
    /// </summary>
    private bool _userSelectionOnBasetypeList;
    private readonly ISizerGlobalization _globalization = globalization;
    private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
    private readonly IFreqConvDataFactory _converterDataFactory = converterDataFactory;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;
    private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
    private FreqConvProductId? _productId;

    public override GetFreqConvDetailsInput GetInputData()
    {
        FreqConvProductId? productId;

        // For example, after SetFreqConvProductIdToShowDetails(X, true), the next call uses X and
        // resets the flag. Any later call falls back to the converter's selected product id until
        // another pick is made.
        if (_userSelectionOnBasetypeList)
        {
            productId = _productId;
            _userSelectionOnBasetypeList = false;
        }
        else
        {
            productId = (Converter as IReadOnlyFrequencyConverter)?.GetSelectedProductId();
        }

        // A null product id passes a null order number to the factory.
        Shared.Converter.DomainServices.Interfaces.Internal.IFreqConvData converterData = _converterDataFactory.GetFreqConvData(ReadOnlyAxis.Id, productId?.OrderNumber);

        ControlMode controlMode = ReadOnlyAxis.GetSelectedControlMode();
        // The default settings use pulse frequency 0. They are replaced only when a converter
        // exists and options are considered; the selected pulse frequency can then be null.
        ConverterSettings converterSettings = new(controlMode, 0);

        // Left null unless options are considered, so the input carries no option configuration in
        // that case.
        Shared.Common.DomainServices.Commons.UpdateArticle.IConfigInputBuilder? configInputBuilder = null;
        if (Converter is not null && ConsiderOptions)
        {
            // Use _globalization.GetCurrentCulture instead of _culture to get caught up on changed langages
            var configInputBuilderCulture = _globalization.GetCurrentCulture();
            configInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(ReadOnlyAxis.Id, null, configInputBuilderCulture);
            int? selectedPulseFrequency = (Converter as IReadOnlyFrequencyConverter)?.GetSelectedPulseFrequency();
            converterSettings = new(controlMode, selectedPulseFrequency);
        }

        DimensioningSpecifications dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(ReadOnlyAxis.Id);

        FreqConvPortfolioSelectionSettings freqConvPortfolioSelectionSettings = ReadOnlyAxis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();

        Shared.Converter.DomainServices.Interfaces.Common.IMotorData4ConverterDimensioning motorData4ConverterDimensioning = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(ReadOnlyAxis.Id);

        SimpleLoadCurrents? simpleLoadCurrents = null;
        // Simple load currents are sent only when no motor is selected. Each value is null if the
        // converter or its settings give none.
        if (!ReadOnlyAxis.IsMotorSelected())
        {
            IReadOnlyConverterSimpleLoadSettings? converterSimpleLoadingSettings = (Converter as IReadOnlyFrequencyConverter)?.GetDefineSimpleLoadSettings();
            simpleLoadCurrents = new SimpleLoadCurrents
            {
                RequiredRmsCurrent = converterSimpleLoadingSettings?.GetRequiredRMSCurrent()?.Value,
                RequiredMaxCurrent = converterSimpleLoadingSettings?.GetRequiredMaxCurrent()?.Value
            };
        }

        (IOrderNumbers?, IOrderNumbers?) gantryAxesOrderNumbers = default;
        // Each tuple is (this axis's order numbers, partner axis's order numbers). Without a
        // gantry or main-sub setup, it stays default, which is both null, and either entry can be
        // null if a converter or partner is missing.
        if (ReadOnlyAxis.GetLoadDistributionSettings().IsGantry())
        {
            IReadOnlyConverter? gantryPartnerConverter = ReadOnlyAxis.GetOtherGantryAxis()?.GetConverter();
            gantryAxesOrderNumbers = (Converter?.GetOrderNumbersForConfiguration(), gantryPartnerConverter?.GetOrderNumbersForConfiguration());
        }

        (IOrderNumbers?, IOrderNumbers?) mainSubOrderNumbers = default;
        if (ReadOnlyAxis.GetLoadDistributionSettings().IsMainSub())
        {
            IReadOnlyConverter? mainSubPartnerConverter = ReadOnlyAxis.GetOtherMainSubAxis()?.GetConverter();
            mainSubOrderNumbers = (Converter?.GetOrderNumbersForConfiguration(), mainSubPartnerConverter?.GetOrderNumbersForConfiguration());
        }
        return new GetFreqConvDetailsInput(productId, converterData, configInputBuilder, dimensioningSpecifications, converterSettings, freqConvPortfolioSelectionSettings, motorData4ConverterDimensioning, simpleLoadCurrents, gantryAxesOrderNumbers, mainSubOrderNumbers);
    }

    /// <summary>
    /// The id and flags are stored before OnRelevantInputChanged so that the rebuild triggered by
    /// it reads the picked product.
    /// </summary>
    public void SetFreqConvProductIdToShowDetails(FreqConvProductId productId, bool considerOptions)
    {
        _productId = productId;
        _userSelectionOnBasetypeList = true;
        ConsiderOptions = considerOptions;
        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Narrows the base converter to the axis's frequency converter. GetInputData casts it back to
    /// IReadOnlyFrequencyConverter for the selected id, pulse frequency and load settings.
    /// </summary>
    protected override IReadOnlyBaseConverter? GetConverter()
    {
        return ReadOnlyAxis.GetFrequencyConverter();
    }
}
