/*
 * Strategy that gathers everything the search for suitable frequency converters needs for one
 * axis, and publishes the result and the number of active product filters. GetInputData reads the
 * converter's product filter settings and updates ActiveFilterCount. It then collects motor data,
 * axis data, converter data and dimensioning specifications through factories keyed by the axis
 * id. When the axis has no motor selected, the converter's simple load settings supply the
 * required currents instead. SetSearchServiceResult stores the search outcome and raises
 * ResultChanged.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using FrequencyConverterApplicationServices = Shared.Converter.ApplicationServices.FrequencyConverter;
using NewConverterFactories = Shared.Converter.Infrastructure.Factories;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

public class SuitableFrequencyConvertersControllerStrategy : ConverterBaseSuitableSolutionsControllerStrategy, IControllerStrategy<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>
{
    private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
    private readonly IAxisDataForFCFactory _axisDataForFrequencyConvertersFactory;
    private readonly IConverterDataFactory _converterDataFactory;
    private FindSuitableFreqConvsResult _result;
    /// <summary>
    /// Number of filters counted during the last GetInputData call; starts at 0.
    /// </summary>
    private int _activeFilterCount;
    
    public event EventHandler ActiveFilterCountChanged;
    public event EventHandler ResultChanged;


    public SuitableFrequencyConvertersControllerStrategy(IChangeObserver changeObserver, IReadOnlyAxis axis,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory, IAxisDataForFCFactory axisDataForFrequencyConvertersFactory,
        IDimensioningSpecificationsFactory dimensioningSpecificationsFactory, IConverterDataFactory converterDataFactory)
        : base(changeObserver, axis, axisDataForFrequencyConvertersFactory, dimensioningSpecificationsFactory)
    {
        _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
        // The same axis-data factory is also handed to the base constructor.
        _axisDataForFrequencyConvertersFactory = axisDataForFrequencyConvertersFactory;
        _converterDataFactory = converterDataFactory;
    }
    
    public FindSuitableFreqConvsResult Result
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int ActiveFilterCount
    {
        get => _activeFilterCount;
        private set
        {
            _activeFilterCount = value;
            ActiveFilterCountChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    public FindSuitableFreqConvsInput GetInputData()
    {
        // A converter that is not an IReadOnlyFrequencyConverter, or no converter at all, gives
        // null here. In that case the filter settings passed on below and the simple load settings
        // are null too.
        IReadOnlyFrequencyConverter readOnlyFrequencyConverter = ReadOnlyConverter as IReadOnlyFrequencyConverter;
        ProductFilterSettings productFilterSettings = readOnlyFrequencyConverter?.GetProductFilterSettings();


        //Update Filter count icon to show user how many filters are currently applied
        int filterCount = GetActiveFilterCount(productFilterSettings?.SelectionFilter, productFilterSettings?.RangeFilter);
        // The setter raises ActiveFilterCountChanged on every assignment, so it is only assigned
        // when the count differs. For example, going from 2 to 3 filters raises the event once,
        // and counting 3 again raises nothing.
        if (ActiveFilterCount != filterCount)
        {
            ActiveFilterCount = filterCount;
        }

        IMotorData4ConverterDimensioning motorData4ConverterDimensioning = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(ReadOnlyAxis.Id);

        IAxisDataForFC axisData = _axisDataForFrequencyConvertersFactory.GetAxisDataForFrequencyConverters(ReadOnlyAxis.Id);

        IConverterData converterData = _converterDataFactory.GetConverterData(ReadOnlyAxis.Id);

        DimensioningSpecifications dimensioningSpecifications = DimensioningSpecificationsFactory.GetDimensioningSpecifications(ReadOnlyAxis.Id);

        SimpleLoadCurrents simpleLoadCurrents = null;
        // With a motor selected, the search relies on the motor data and simpleLoadCurrents stays
        // null; without one, the currents come from the converter's simple load settings.
        if (!ReadOnlyAxis.IsMotorSelected())
        {
            IReadOnlyConverterSimpleLoadSettings converterSimpleLoadSettings = readOnlyFrequencyConverter?.GetDefineSimpleLoadSettings();

            // A missing setting or value leaves that current null rather than throwing.
            simpleLoadCurrents = new SimpleLoadCurrents
                                 {
                                     RequiredRmsCurrent = converterSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
                                     RequiredMaxCurrent = converterSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
                                 };
        }

        return new FindSuitableFreqConvsInput(productFilterSettings, motorData4ConverterDimensioning, axisData, converterData, dimensioningSpecifications,
            ReadOnlyAxis.GetSelectedControlMode(), simpleLoadCurrents);
    }

    public void SetSearchServiceResult(FindSuitableFreqConvsResult result)
    {
        // ResultChanged is raised on every call, even for the same result instance.
        Result = result;
    }
}
