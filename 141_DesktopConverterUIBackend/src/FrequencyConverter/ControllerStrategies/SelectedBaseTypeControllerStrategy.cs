/*
 * Builds the input for the frequency converter details search and takes back its result.
 * GetInputData reads the axis and its selected frequency converter to collect the product id,
 * converter data, a configuration input builder, dimensioning specifications, control mode and
 * pulse frequency, portfolio selection, motor data, simple load currents, and order numbers from a
 * paired gantry or main/sub axis. SetSearchServiceResult stores the result through the Result
 * setter, which raises the result-changed notification. GetConverter gives the base class the
 * axis's frequency converter.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

/// <summary>
/// Implements the SelectedBaseTypeControllerStrategy class.
/// </summary>
public class SelectedBaseTypeControllerStrategy : BaseSelectedBasetypeControllerStrategy<GetFreqConvDetailsInput, GetFreqConvDetailsResult>
{
    private readonly IAxis _axis;
    private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
    private readonly IFreqConvDataFactory _converterDataFactory;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
    private readonly ISizerGlobalization _globalization;

    private GetFreqConvDetailsResult? _result;

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectedBaseTypeControllerStrategy"/> class.
    /// </summary>
    /// <param name="changeObserver">The change observer.</param>
    /// <param name="axis">The axis.</param>
    /// <param name="motorData4ConverterDimensioningFactory">The factory for the motor data used for converter dimensioning.</param>
    /// <param name="axisData4FreqConvFactory">The factory for the axis data of the frequency converter.</param>
    /// <param name="converterDataFactory">The factory for the frequency converter data.</param>
    /// <param name="configInputBuilderFactory">The config input builder factory.</param>
    /// <param name="dimensioningSpecificationsFactory">The factory for the dimensioning specifications.</param>
    /// <param name="globalization">The globalization.</param>
    public SelectedBaseTypeControllerStrategy(IChangeObserver changeObserver,
                                              IAxis axis,
                                              IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
                                              IAxisDataForFCFactory axisData4FreqConvFactory,
                                              IFreqConvDataFactory converterDataFactory,
                                              IConfigInputBuilderFactory configInputBuilderFactory,
                                              IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
                                              ISizerGlobalization globalization)
        : base(changeObserver, axis, axisData4FreqConvFactory)
    {
        _axis = axis;
        _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
        _converterDataFactory = converterDataFactory;
        _configInputBuilderFactory = configInputBuilderFactory;
        _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        _globalization = globalization;
    }

    /// <summary>
    /// Get the search service input data from the controller.
    /// </summary>
    /// <returns>The search service input.</returns>
    public override GetFreqConvDetailsInput? GetInputData()
    {
        // The cast yields null when Converter is missing or is not a frequency converter. In that
        // case productId is also null, and the converter data is requested with a null order
        // number.
        IReadOnlyFrequencyConverter? converter = (Converter as IReadOnlyFrequencyConverter);
        FreqConvProductId? productId = converter?.GetSelectedProductId();
        var converterData = _converterDataFactory.GetFreqConvData(ReadOnlyAxis.Id, productId?.OrderNumber);

        Shared.Common.DomainServices.Commons.UpdateArticle.IConfigInputBuilder? configInput = null;
        // The configuration input builder is created only when both a converter and its data
        // exist. Otherwise the input is built with a null builder.
        if (Converter is not null && converterData is not null)
        {
            // The culture is read at each call, so a changed UI language applies to the next
            // search.
            var culture = _globalization.GetCurrentCulture();
            configInput = _configInputBuilderFactory.GetFreqConvInputBuilder(_axis.Id, null, culture);
        }

        var dimensioningSpecifications = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(_axis.Id);

        // The pulse frequency is null when there is no frequency converter, so the settings still
        // carry the axis control mode.
        var converterSettings = new ConverterSettings(ReadOnlyAxis.GetSelectedControlMode(), converter?.GetSelectedPulseFrequency());
        FreqConvPortfolioSelectionSettings? portfolio = ReadOnlyAxis?.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();

        var motorData = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(ReadOnlyAxis.Id);

        SimpleLoadCurrents? simpleLoadCurrents = null;
        // When a motor is selected, simpleLoadCurrents stays null. Otherwise it is filled from the
        // converter's simple-load settings. Each current is null when the settings, the required
        // value or the converter itself is missing.
        if (!ReadOnlyAxis.IsMotorSelected())
        {
            var simpleLoadSettings = (Converter as IReadOnlyFrequencyConverter)?.GetDefineSimpleLoadSettings();

            simpleLoadCurrents = new SimpleLoadCurrents
            {
                RequiredRmsCurrent = simpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                RequiredMaxCurrent = simpleLoadSettings?.GetRequiredMaxCurrent()?.Value
            };
        }

        (Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers? forConfiguration, Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers? forConfigurationFromOtherAxis) gantry = (null, null);
        // The tuple holds this converter's order numbers first and the other gantry axis
        // converter's second. It stays (null, null) when the axis is not a gantry, and either
        // element is null when that converter is absent.
        if (ReadOnlyAxis.GetLoadDistributionSettings().IsGantry())
        {
            IReadOnlyConverter? otherGantryConverter = ReadOnlyAxis.GetOtherGantryAxis()?.GetConverter();
            gantry = (converter?.GetOrderNumbersForConfiguration(), otherGantryConverter?.GetOrderNumbersForConfiguration());
        }

        (Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers? forConfiguration, Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers? forConfigurationFromOtherAxis) mainSub = (null, null);
        // Checked independently of the gantry case. If both load distribution checks are true,
        // both tuples are filled from the same converter's order numbers.
        if (ReadOnlyAxis.GetLoadDistributionSettings().IsMainSub())
        {
            IReadOnlyConverter? otherMainSubConverter = ReadOnlyAxis.GetOtherMainSubAxis()?.GetConverter();
            mainSub = (converter?.GetOrderNumbersForConfiguration(), otherMainSubConverter?.GetOrderNumbersForConfiguration());
        }

        // The arguments are positional and must keep the constructor's order; gantry and mainSub
        // are passed as tuples.
        var input = new GetFreqConvDetailsInput(productId, converterData, configInput, dimensioningSpecifications, converterSettings, portfolio, motorData, simpleLoadCurrents, gantry, mainSub);
        return input;
    }

    /// <summary>
    /// Sets the search service result.
    /// </summary>
    /// <param name="result">The result of the search service.</param>
    public override void SetSearchServiceResult(GetFreqConvDetailsResult result)
    {
        // Assigning through the property, not the field, makes sure listeners are notified.
        Result = result;
    }

    /// <summary>
    /// Gets the result.
    /// </summary>
    /// <value>
    /// The result.
    /// </value>
    public override GetFreqConvDetailsResult? Result
    {
        // Null until the first result arrives.
        get => _result;
        protected set
        {
            // The field is stored before the event is raised, so handlers that read Result see the
            // new value.
            _result = value;
            CallOnResultChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets the converter.
    /// </summary>
    /// <returns>The converter of the current axis.</returns>
    protected override IBaseConverter? GetConverter()
    {
        // Returns null when the axis has no frequency converter, which leaves GetInputData working
        // with a null converter.
        return _axis.GetFrequencyConverter();
    }
}
