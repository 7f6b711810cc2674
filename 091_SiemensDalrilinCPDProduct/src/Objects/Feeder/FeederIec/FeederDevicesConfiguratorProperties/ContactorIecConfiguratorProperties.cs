/*
 * Assembles the configurator properties that describe an IEC contactor in a feeder. The list
 * starts with an IEC standard marker, then adds utilization category and operating voltage, rated
 * power and rated current, control supply voltage, connection type, device size and number of
 * contacts. The three GetProperties overloads run the same sequence; the instance overloads use
 * the provider held by the object and wrap each tuple in a ConfiguratorProperty, while the static
 * overload takes a provider argument and returns the raw tuples. Voltage-dependent entries come
 * from four static tables keyed by nominal voltage in volts and utilization category.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.FeederDevicesConfiguratorProperties;

public class ContactorIecConfiguratorProperties : ContactorConfiguratorPropertiesBase
{
    /// <summary>
    /// Maps each supported (voltage, category) pair to a factory that wraps a technical-data value
    /// in the matching power property type; the tables hold five pairs: AC1 at 400 and 690 V, AC3
    /// at 400, 500 and 690 V.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int, IecUtilizationCategory), Func<ValueWithUnit, PropertyInfo>> m_PowerProperties = new Dictionary<(int, IecUtilizationCategory), Func<ValueWithUnit, PropertyInfo>>
    {
        [(400, IecUtilizationCategory.AC1)] = value => new PowerIecAc1At400VPropertyInfo(value),
        [(690, IecUtilizationCategory.AC1)] = value => new PowerIecAc1At690VPropertyInfo(value),
        [(400, IecUtilizationCategory.AC3)] = value => new PowerIecAc3At400VPropertyInfo(value),
        [(500, IecUtilizationCategory.AC3)] = value => new PowerIecAc3At500VPropertyInfo(value),
        [(690, IecUtilizationCategory.AC3)] = value => new PowerIecAc3At690VPropertyInfo(value)
    };

    /// <summary>
    /// Technical-data attribute keys used with the article number to read rated power; a power
    /// property is added only when this table and m_PowerProperties both contain the key, so both
    /// must list the same pairs.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int, IecUtilizationCategory), string> m_PowerPmdKeys =
        new Dictionary<(int, IecUtilizationCategory), string>
        {
            [(400, IecUtilizationCategory.AC1)] = "PMD_AAG933_001_000",
            [(690, IecUtilizationCategory.AC1)] = "PMD_ACA167_001_000",
            [(400, IecUtilizationCategory.AC3)] = "PMD_AAG585_001_000",
            [(500, IecUtilizationCategory.AC3)] = "PMD_ABG973_001_000",
            [(690, IecUtilizationCategory.AC3)] = "PMD_ABG971_001_000"
        };

    /// <summary>
    /// Same scheme as m_PowerProperties, producing the rated current property type for each pair.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int, IecUtilizationCategory), Func<ValueWithUnit, PropertyInfo>>
        m_CurrentProperties = new Dictionary<(int, IecUtilizationCategory), Func<ValueWithUnit, PropertyInfo>>
        {
            [(400, IecUtilizationCategory.AC1)] = value => new CurrentIecAc1At400VPropertyInfo(value),
            [(690, IecUtilizationCategory.AC1)] = value => new CurrentIecAc1At690VPropertyInfo(value),
            [(400, IecUtilizationCategory.AC3)] = value => new CurrentIecAc3At400VPropertyInfo(value),
            [(500, IecUtilizationCategory.AC3)] = value => new CurrentIecAc3At500VPropertyInfo(value),
            [(690, IecUtilizationCategory.AC3)] = value => new CurrentIecAc3At690VPropertyInfo(value)
        };

    /// <summary>
    /// Attribute keys for rated current, paired with m_CurrentProperties by key in the same way as
    /// the power tables.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int, IecUtilizationCategory), string> m_CurrentPmdKeys =
        new Dictionary<(int, IecUtilizationCategory), string>
        {
            [(400, IecUtilizationCategory.AC1)] = "PMD_ABP541_001_000",
            [(690, IecUtilizationCategory.AC1)] = "PMD_ACC266_001_000",
            [(400, IecUtilizationCategory.AC3)] = "PMD_AAG649_001_000",
            [(500, IecUtilizationCategory.AC3)] = "PMD_ABP740_001_000",
            [(690, IecUtilizationCategory.AC3)] = "PMD_ABP741_001_000"
        };

    /// <summary>
    /// Holds fixed ValueWithUnit constants rather than factories, so this property needs no lookup
    /// in technical data.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int, IecUtilizationCategory), ValueWithUnit>
        m_UtilizationCategoryAndOperatingVoltageProperties = new Dictionary<(int, IecUtilizationCategory), ValueWithUnit
        >
        {
            [(400, IecUtilizationCategory.AC1)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac1At400V,
            [(690, IecUtilizationCategory.AC1)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac1At690V,
            [(400, IecUtilizationCategory.AC3)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac3At400V,
            [(500, IecUtilizationCategory.AC3)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac3At500V,
            [(690, IecUtilizationCategory.AC3)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac3At690V
        };

    /// <summary>
    /// Shared by both instance overloads; the static overload ignores it and uses its own argument.
    /// </summary>
    private readonly ITechnicalDataProvider m_TechnicalDataProvider;

    /// <summary>
    /// Stores the provider that the instance GetProperties overloads pass to every lookup helper.
    /// </summary>
    public ContactorIecConfiguratorProperties(ITechnicalDataProvider technicalDataProvider)
    {
        ArgumentValidator.AssertNotNull(() => technicalDataProvider);

        m_TechnicalDataProvider = technicalDataProvider;
    }

    /// <summary>
    /// Takes the article number from the complemented MLFB for all lookups and passes its control
    /// supply voltage type to the control voltage step.
    /// </summary>
    public virtual IEnumerable<ConfiguratorProperty> GetProperties(IFeederIec feeder, IInfeedIec infeed,
        ComplementedMlfb complementedMlfb)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => complementedMlfb);

        // If the net is null, reading NominalVoltage in AddVoltageAndCurrentProperties raises a
        // NullReferenceException.
        var electricalNet = infeed?.ElectricalNet;
        var mlfb = complementedMlfb.ArticleMlfb;

        // Insertion order fixes output order: the IEC standard property always comes first,
        // followed by each helper's additions in call order.
        var properties = new List<(PropertyInfo property, bool addToDevice)>
        {
            (new StandardPropertyInfo(StandardPropertyInfo.Iec), true)
        };
        // Every overload passes AC3, so only the three AC3 table entries can match from these
        // calls.
        AddVoltageAndCurrentProperties(electricalNet, IecUtilizationCategory.AC3, mlfb, m_TechnicalDataProvider,
            properties);
        AddControlSupplyVoltageProperties(mlfb, complementedMlfb.ControlVoltageCapability.ControlSupplyVoltageType,
            m_TechnicalDataProvider, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(mlfb, m_TechnicalDataProvider, properties);
        AddNumberOfContactsProperties(mlfb, m_TechnicalDataProvider, properties);

        // Select is deferred, so each enumeration of the result creates new ConfiguratorProperty
        // objects from the same list.
        return properties.Select(p => new ConfiguratorProperty(p.property, p.addToDevice));
    }

    /// <summary>
    /// Same sequence for a plain article number; with no complemented MLFB there is no supply
    /// voltage type, so the control voltage helper is called without one.
    /// </summary>
    public virtual IEnumerable<ConfiguratorProperty> GetProperties(IFeederIec feeder, IInfeedIec infeed, string mlfb)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => mlfb);

        var electricalNet = infeed?.ElectricalNet;

        var properties = new List<(PropertyInfo property, bool addToDevice)>
        {
            (new StandardPropertyInfo(StandardPropertyInfo.Iec), true)
        };
        AddVoltageAndCurrentProperties(electricalNet, IecUtilizationCategory.AC3, mlfb, m_TechnicalDataProvider,
            properties);
        AddControlSupplyVoltageProperties(mlfb, m_TechnicalDataProvider, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(mlfb, m_TechnicalDataProvider, properties);
        AddNumberOfContactsProperties(mlfb, m_TechnicalDataProvider, properties);

        return properties.Select(p => new ConfiguratorProperty(p.property, p.addToDevice));
    }

    /// <summary>
    /// Returns the built list itself as tuples, leaving wrapping or filtering to the caller; all
    /// other steps match the instance overload.
    /// </summary>
    public static IEnumerable<(PropertyInfo property, bool addtoDevice)> GetProperties(IFeederIec feeder,
        IInfeedIec infeed, ComplementedMlfb complementedMlfb, ITechnicalDataProvider technicalDataProvider)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => complementedMlfb);
        ArgumentValidator.AssertNotNull(() => technicalDataProvider);

        var electricalNet = infeed?.ElectricalNet;
        var mlfb = complementedMlfb.ArticleMlfb;

        var properties = new List<(PropertyInfo property, bool addToDevice)>
        {
            (new StandardPropertyInfo(StandardPropertyInfo.Iec), true)
        };
        AddVoltageAndCurrentProperties(electricalNet, IecUtilizationCategory.AC3, mlfb, technicalDataProvider,
            properties);
        AddControlSupplyVoltageProperties(mlfb, complementedMlfb.ControlVoltageCapability.ControlSupplyVoltageType,
            technicalDataProvider, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(mlfb, technicalDataProvider, properties);
        AddNumberOfContactsProperties(mlfb, technicalDataProvider, properties);

        return properties;
    }

    /// <summary>
    /// Adds up to three properties, one for each table group that contains the (voltage, category)
    /// key; unmatched keys add nothing and raise no error.
    /// </summary>
    private static void AddVoltageAndCurrentProperties(IIecElectricalNetProperties electricalNet,
        IecUtilizationCategory utilizationCategory, string mlfb, ITechnicalDataProvider technicalDataProvider,
        ICollection<(PropertyInfo property, bool addToDevice)> properties)
    {
        // The key uses the lower bound of the nominal voltage range, converted to whole volts; for
        // example, a net whose minimum is 400 V with AC3 gives key (400, AC3).
        var nominalVoltage = electricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);

        var key = (nominalVoltage, utilizationCategory);

        // For (400, AC3) this adds the Ac3At400V constant; for a 230 V net no entry exists, and
        // the method ends without adding any property.
        if (m_UtilizationCategoryAndOperatingVoltageProperties.TryGetValue(key,
                out var utilizationCategoryAndOperatingVoltage))
            properties.Add((new UtilizationCategoryAndOperatingVoltageIecPropertyInfo(
                utilizationCategoryAndOperatingVoltage), true));

        // Both tables must match before the provider is queried, so no read happens for an
        // unsupported pair.
        if (m_PowerProperties.TryGetValue(key, out var powerPropertyFunc) &&
            m_PowerPmdKeys.TryGetValue(key, out var powerPmdKey))
        {
            // With a null provider the conditional access yields null, and that null is passed to
            // the factory as the value.
            var powerValue = technicalDataProvider?.GetValue(mlfb, powerPmdKey);
            properties.Add((powerPropertyFunc(powerValue), true));
        }

        if (m_CurrentProperties.TryGetValue(key, out var currentPropertyFunc) &&
            m_CurrentPmdKeys.TryGetValue(key, out var currentPmdKey))
        {
            // Reads rated current for the same article number, using the current key for this
            // pair, e.g. the (500, AC3) entry for a 500 V AC3 net.
            var currentValue = technicalDataProvider?.GetValue(mlfb, currentPmdKey);
            properties.Add((currentPropertyFunc(currentValue), true));
        }
    }
}
