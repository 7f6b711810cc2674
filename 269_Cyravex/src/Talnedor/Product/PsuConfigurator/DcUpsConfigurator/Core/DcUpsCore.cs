/*
 * Drives the DC UPS configurator for one device. It loads the property grid items defined for the
 * device's family and type, initializes them against the device and wraps them as notification
 * objects. The constructor's order matters. Numeric ranges for load current and buffer time and
 * the combo box possible values are collected first, then used to build the requirements
 * calculator with the full restriction set, and only then are restrictions applied to the grid.
 * Later calls rebuild requirements from the device. They either narrow the grid, using the minima
 * as fallbacks, or ask the calculator for best matches without fallbacks. A chosen configuration
 * type can then be turned into a result and written back to the device through a command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Commands;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Properties;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Windows.Controls.PropertyGrid;
using DevicePropertyInitializer = Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems.DevicePropertyInitializer;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

internal class DcUpsCore : IDcUpsCore
{
    private readonly Business.SelectionTool.Model.Device _device;
    private readonly IProductService _productService;
    private readonly IDcUpsCalculator _dcUpsCalculator;
    private readonly DcUpsRequirementsCalculator _requirementsCalculator;
    private readonly DevicePropertyInitializer _devicePropertyInitializer;
    private readonly DcUpsPropertyGridItemUpdater _propertyUpdater;
    /// <summary>
    /// Combo box possible values keyed by requirements parameter, captured once in the constructor
    /// and passed on each restriction update as the full set to narrow from.
    /// </summary>
    private readonly IDcUpsParameterPossibleValuesDictionary _allPossibleValuesNotificationObjects;
    private readonly ComparisonFactory _comparisonFactory;

    #region UI settings and events
    public ITextProvider<string> TextProvider { get; }
    public IConfiguration Configuration { get; }
    public IPrintManager PrintManager { get; }
    /// <summary>
    /// Subscriptions are forwarded to the property initializer, so handlers are raised by it rather
    /// than by this class.
    /// </summary>
    public event EventHandler<PropertyGridItemChangedEventArgs> OnPropertyGridItemChanged
    {
        add
        {
            _devicePropertyInitializer.OnPropertyGridItemChanged += value;
        }
        remove
        {
            _devicePropertyInitializer.OnPropertyGridItemChanged -= value;
        }
    }
    #endregion
    
    private readonly ViewModels.Properties.Converter.DcUpsRequirementsConverter _requirementsConverter = new();
    /// <summary>
    /// These stay null-valued quantities unless the grid contains a numeric up-down item for load
    /// current or buffer time; they are only assigned in the constructor.
    /// </summary>
    private readonly ValueWithUnit _maxCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
    private readonly ValueWithUnit _minCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
    private readonly ValueWithUnit _maxBufferTime = ValueWithUnit.CreateNull(Unit.Second);
    private readonly ValueWithUnit _minBufferTime = ValueWithUnit.CreateNull(Unit.Second);
    private const string DcUpsContext = "DcUps";
    
    internal DcUpsCore(
        Business.SelectionTool.Model.Device device,
        IProductService productService, 
        IDcUpsCalculator calculator,
        ComparisonFactory comparisonFactory,
        ITextProvider<string> textProvider,
        IConfiguration configuration,
        IPrintManager printManager)
    {
        _dcUpsCalculator = calculator;
        _device = device;
        _productService = productService;
        // Materialized into a list so the same item instances are initialized against the device
        // and then wrapped.
        var items = PropertyGridItems(device, productService).ToList();
        _comparisonFactory = comparisonFactory;
        Configuration = configuration;
        PrintManager = printManager;
        TextProvider = textProvider;

        _devicePropertyInitializer = new DevicePropertyInitializer();
        _devicePropertyInitializer.InitializePropertyGridItems(items, device);

        PropertyNotificationObjects = items.Select(PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem).ToList();
        // Only numeric up-down items named for load current and buffer time supply ranges. Their
        // maxima become restriction limits, and their minima become fallbacks in
        // CurrentRequirements.
        foreach (var notificationObject in PropertyNotificationObjects)
        {
            if (notificationObject is not IPropertyGridNumericUpDownItem numericUpDownItem)
            {
                continue;
            }

            switch (notificationObject.SettingName)
            {
                case "UpsProperties.LoadCurrent":
                    _maxCurrent = numericUpDownItem.Max.As(Unit.Ampere);
                    _minCurrent = numericUpDownItem.Min.As(Unit.Ampere);
                    break;
                case "UpsProperties.BufferTime":
                    _maxBufferTime = numericUpDownItem.Max.As(Unit.Second);
                    _minBufferTime = numericUpDownItem.Min.As(Unit.Second);
                    break;
            }
        }

        // Must run after the loop, because AllPossibleValuesAsRestrictions reads the maxima that
        // the loop sets.
        _allPossibleValuesNotificationObjects = ExtractPossibleValues(PropertyNotificationObjects.OfType<IPropertyGridComboBoxItem>());
        var restrictions = AllPossibleValuesAsRestrictions(_allPossibleValuesNotificationObjects);
        _requirementsCalculator = new DcUpsRequirementsCalculator(restrictions, _dcUpsCalculator);
        _propertyUpdater = new DcUpsPropertyGridItemUpdater(textProvider);

        // Runs last, since it needs both the requirements calculator and the property updater
        // created above.
        ApplyPropertyRequirements(PropertyNotificationObjects);
    }

    public IReadOnlyList<PropertyGridItemNotificationObject> PropertyNotificationObjects { get; }

    public void TakeValuesFrom(IEnumerable<(string, string)> tuples)
    {
        // Names are lowered on both sides, so matching ignores case, and pairs naming no known
        // setting are skipped. ToDictionary throws if two setting names differ only by case.
        var notificationObjectsDictionary = PropertyNotificationObjects.ToDictionary(x => x.SettingName.ToLower());
        foreach (var (parameterName, value) in tuples)
        {
            var loweredName = parameterName.ToLower();
            if (notificationObjectsDictionary.ContainsKey(loweredName))
            {
                notificationObjectsDictionary[loweredName].CurrentValue = value;
            }
        }
    }

    public void WriteChangingValuesToDeviceOnPropertyChanged()
    {
        _devicePropertyInitializer.SetPropertyOnDeviceOnPropertyChanged(PropertyNotificationObjects, _device);
    }

    public void ApplyPropertyRequirements(IReadOnlyList<PropertyGridItemNotificationObject> properties)
    {
        // Restrictions are recalculated from the device's current requirements on every call.
        _propertyUpdater.ApplyRestrictions(CurrentRestrictions(), properties, _allPossibleValuesNotificationObjects);
    }

    public IEnumerable<DcUpsConfigurationItem> ResultsForCurrentState()
    {
        // Requirements are built without minimum fallbacks, so unset load current or buffer time
        // reach the calculator as they stand on the device.
        return _dcUpsCalculator.BestMatchesFor(CurrentRequirementsWithoutFallback());
    }

    /// <summary>
    /// Each setting is removed from the device first, so re-initialization and restriction updates
    /// start from an empty state.
    /// </summary>
    public void Reset()
    {
        foreach (var property in PropertyNotificationObjects)
        {
            _device.TryRemove(property.SettingName);   
        }
        
        _devicePropertyInitializer.InitializePropertyGridItems(PropertyNotificationObjects, _device);
        ApplyPropertyRequirements(PropertyNotificationObjects);
    }

    public ConfiguratorResult? CreateResult(ConfigurationType selectedConfigurationType)
    {
        // Picks the first best match with the chosen specification; returns null when the
        // calculator offers none for it.
        var resultForType = ResultsForCurrentState().FirstOrDefault(c =>
            c.Specification == selectedConfigurationType);

        if (resultForType == null)
        {
            return null;
        }
        
        var mainModule = resultForType.MainModule.Article;
        var batteries = resultForType.Batteries?.Article;
        
        var configuredBufferTime = resultForType.BufferTimeInSeconds;
        var configuredRechargeTime = resultForType.RechargeTimeInSeconds;

        return new ConfiguratorResult(mainModule, batteries, selectedConfigurationType, configuredBufferTime, configuredRechargeTime);
    }

    public void WriteResultToDevice(ConfiguratorResult result)
    {
        // The command is built and executed at once with a null parameter.
        new ApplyUpsConfigurationCommand
            {
                Device = _device,
                ConfiguratorResult = result
            }
            .Execute(null);
    }

    public ConfigurationType PreviousSelectedConfigurationType()
    {
        // Uses the same rules as DcUpsConfigurationItem.From: parsing ignores case and falls back
        // to Standard.
        return Enum.TryParse<ConfigurationType>(_device.GetProperty("UpsProperties.ConfigurationType")?.ToString(), true, out var parsedType) ? parsedType : ConfigurationType.Standard;
    }

    public ArticleInstanceCompareMetaInfos MetaInfosFor(IList<DcUpsConfigurationItem> itemGroups, bool includeTechnicalValues = true)
    {
        return _comparisonFactory.ProduceMetaInfos(itemGroups, includeTechnicalValues, false);
    }

    public DcUpsConfigurationItem? GetConfigurationItem(ISolutionGraph solutionGraph)
    {
        return DcUpsConfigurationItem.From(_device, _productService, solutionGraph);
    }

    private DcUpsRequirementsRestrictions CurrentRestrictions()
    {
        return _requirementsCalculator.CalculatePossibleValues(CurrentRequirements());
    }

    private DcUpsRequirements CurrentRequirements()
    {
        // The minimum current and buffer time taken from the grid serve as fallbacks here, unlike
        // in CurrentRequirementsWithoutFallback.
        return DcUpsRequirements.For(_device, _minCurrent, _minBufferTime);
    }

    private DcUpsRequirements CurrentRequirementsWithoutFallback()
    {
        return DcUpsRequirements.For(_device, null, null);
    }

    private IEnumerable<PropertyGridItem> PropertyGridItems(Business.SelectionTool.Model.Device currentDevice, IProductService productService)
    {
        var deviceFamily = productService.GetDeviceFamily(currentDevice.DeviceTypeId);
        var deviceType = new DeviceType(currentDevice.DeviceTypeId, deviceFamily);
        // Properties are requested under the DcUps context for the device's family and type.
        return productService.GetXmlProperties(deviceFamily, deviceType, DcUpsContext);
    }

    /// <summary>
    /// Combo boxes whose setting name converts to Undefined are skipped. Add throws if two combo
    /// boxes map to the same parameter.
    /// </summary>
    private Properties.IDcUpsParameterPossibleValuesDictionary ExtractPossibleValues(IEnumerable<IPropertyGridComboBoxItem> comboBoxes)
    {
        var result = new Dictionary<DcUpsRequirementsParameter, IList<IPossibleValueItem>>();
        foreach (var comboBox in comboBoxes)
        {
            var requirementsParameter = _requirementsConverter.Convert(comboBox.SettingName);
            if (requirementsParameter == DcUpsRequirementsParameter.Undefined)
            {
                continue;
            }
            result.Add(requirementsParameter, comboBox.PossibleValuesEnumerable.ToList());
        }

        return new DcUsvPropertyGridPossibleValues(result);
    }

    private DcUpsRequirementsRestrictions AllPossibleValuesAsRestrictions(IDcUpsParameterPossibleValuesDictionary dictionary)
    {
        // Each parameter's possible values are converted using that parameter's unit, and the
        // maxima gathered in the constructor are added as limits.
        var possibleValues = dictionary.ToDictionary(t => t.Key, t => ToValuesWithUnit(t.Key, t.Value));
        return new DcUpsRequirementsRestrictions(_maxCurrent, _maxBufferTime, possibleValues);
    }
    
    private static ValueWithUnit ToValueWithUnit(IPossibleValueItem comboBox, DcUpsRequirementsParameter parameterType)
    {
        // The item value is passed as its string form, or as null when the value is null.
        return ValueWithUnit.Create(comboBox.Value?.ToString(), ParameterUnit(parameterType)) ;
    }
    
    private static Unit ParameterUnit(DcUpsRequirementsParameter parameter)
    {
        // For example, Duration maps to seconds and TargetLifeTime to years; any unlisted
        // parameter gets the string unit.
        return parameter switch
        {
            DcUpsRequirementsParameter.Current => Unit.Ampere,
            DcUpsRequirementsParameter.Duration => Unit.Second,
            DcUpsRequirementsParameter.MinimumBufferVoltage => Unit.Volt,
            DcUpsRequirementsParameter.TargetLifeTime => Unit.Year,
            DcUpsRequirementsParameter.AmbientTemperature => Unit.DegreeCentiGrade,
            _ => Unit.String
        };
    }

    internal static IList<ValueWithUnit> ToValuesWithUnit(DcUpsRequirementsParameter parameter, IEnumerable<IPossibleValueItem> possibleValues)
    {
        return possibleValues.Select(p => ToValueWithUnit(p, parameter)).ToList();
    }
}
