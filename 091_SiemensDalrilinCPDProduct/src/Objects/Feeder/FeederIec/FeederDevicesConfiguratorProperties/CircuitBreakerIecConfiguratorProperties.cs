/*
 * Builds the list of IEC configurator properties shown for a circuit breaker, either for a feeder
 * with its infeed or for a load-group protector with its infeed. Each entry point checks its
 * arguments and seeds the list with the IEC standard property. It then calls helper methods in a
 * fixed order, and that order is the order of the returned properties. The voltage-dependent
 * helpers take the infeed net's minimum nominal voltage in whole volts as the key into static
 * tables. The tables give a property creator and a technical-data key, and the value read for the
 * device's order number goes into the matching property.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.FeederDevicesConfiguratorProperties;

public class CircuitBreakerIecConfiguratorProperties : CircuitBreakerConfiguratorPropertiesBase
{
    public CircuitBreakerIecConfiguratorProperties(ITechnicalDataProvider technicalDataProvider) : base(technicalDataProvider)
    {
    }

    #region Overrides of CircuitBreakerConfiguratorPropertiesBase

    /// <inheritdoc />
    public override IEnumerable<ConfiguratorProperty> GetProperties(ICpdFeeder feeder, ICpdInfeed infeed, string mlfb)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => mlfb);

        // The pattern match both rejects non-IEC arguments and binds infeedIec, so from here on
        // the electrical net is read from a typed IEC infeed.
        if (feeder is not IFeederIec || infeed is not IInfeedIec infeedIec)
        {
            throw new ArgumentException(@"feeder and infeed must be IEC specific.");
        }
        var electricalNet = infeedIec?.ElectricalNet;

        // Each entry pairs a property with its visibility. Every property added in this class is
        // visible.
        var properties = new List<(PropertyInfo Info, bool IsVisible)>
        {
            ( new StandardPropertyInfo(StandardPropertyInfo.Iec, null), true )
        };

        AddTypeOfSwitchProperty(mlfb, properties);
        // Utilization category AC3 is always used, so only the AC3 rows of the lookup tables can
        // match here.
        AddNominalVoltageAndPowerProperties(electricalNet, IecUtilizationCategory.AC3, mlfb, properties);
        AddCurrentProperty(mlfb, properties);
        AddOverloadProtectionProperties(mlfb, feeder.OverloadProtection, properties);
        AddShortCircuitBreakingCapacityProperties(electricalNet, mlfb, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(mlfb, properties);
        AddNumberOfContactsProperties(mlfb, properties);

        // Select is deferred, so each enumeration of the result creates new ConfiguratorProperty
        // instances from the same list.
        return properties.Select(p => new ConfiguratorProperty(p.Info, p.IsVisible));
    }

    #endregion

    /// <summary>
    /// Same sequence as the feeder overload, minus the overload protection step. The connection
    /// type comes from the protector instead of a feeder.
    /// </summary>
    public virtual IEnumerable<ConfiguratorProperty> GetProperties(ILoadGroupCb loadGroupProtector, IInfeedIec infeed, string mlfb)
    {
        ArgumentValidator.AssertNotNull(() => loadGroupProtector);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => mlfb);

        var electricalNet = infeed?.ElectricalNet;

        var properties = new List<(PropertyInfo Info, bool IsVisible)>
        {
            ( new StandardPropertyInfo(StandardPropertyInfo.Iec, null), true )
        };

        AddTypeOfSwitchProperty(mlfb, properties);
        AddNominalVoltageAndPowerProperties(electricalNet, IecUtilizationCategory.AC3, mlfb, properties);
        AddCurrentProperty(mlfb, properties);
        AddShortCircuitBreakingCapacityProperties(electricalNet, mlfb, properties);
        AddConnectionTypeProperties(loadGroupProtector.ConnectionType, properties);
        AddDeviceSizeProperties(mlfb, properties);
        AddNumberOfContactsProperties(mlfb, properties);

        return properties.Select(p => new ConfiguratorProperty(p.Info, p.IsVisible));
    }

    /// <summary>
    /// Adds up to two properties for one (voltage, category) key. For example, a 400 V minimum with
    /// AC3 adds the AC3 at 400 V category/voltage property. It then reads the value stored under
    /// the 400 V/AC3 key for mlfb and wraps it in the 400 V power property. A voltage missing from
    /// the tables, such as 230 V, adds nothing.
    /// </summary>
    private void AddNominalVoltageAndPowerProperties(IIecElectricalNetProperties electricalNet, IecUtilizationCategory utilizationCategory, string mlfb,
        ICollection<(PropertyInfo Info, bool IsVisible)> properties)
    {
        // Only the lower bound of the nominal voltage range is used. Truncating it to int makes it
        // match the integer table keys exactly.
        var nominalOperatingVoltage = (int) electricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);

        var key = (nominalOperatingVoltage, utilizationCategory);

        if (m_UtilizationCategoryAndOperatingVoltageProperties.TryGetValue(key, out var uctProperty))
        {
            properties.Add( (new UtilizationCategoryAndOperatingVoltageIecPropertyInfo(uctProperty, null), true) );
        }

        // A power property is added only when both a creator and a technical-data key exist for
        // the key.
        if (m_PowerProperties.TryGetValue(key, out var powerPropertyCreatorFunc) &&
            m_PowerPmdKeys.TryGetValue(key, out var powerPmdKey))
        {
            var powerProperty = m_TechnicalDataProvider.GetValue(mlfb, powerPmdKey);
            properties.Add( ( powerPropertyCreatorFunc(powerProperty), true) );
        }
    }

    /// <summary>
    /// Keyed by voltage alone. For example, a 690 V minimum reads the 690 V key for mlfb and wraps
    /// the value in the 690 V breaking-capacity property. Other voltages add nothing.
    /// </summary>
    private void AddShortCircuitBreakingCapacityProperties(IIecElectricalNetProperties electricalNet, string mlfb,
        ICollection<(PropertyInfo Info, bool IsVisible)> properties)
    {
        var nominalOperatingVoltage = (int)electricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);

        if (m_IkmaxProperties.TryGetValue(nominalOperatingVoltage, out var ikmaxPropertyCreator) &&
            m_IkmaxPmdKeys.TryGetValue(nominalOperatingVoltage, out var ikmaxPmdKey))
        {
            var ikmaxProperty = m_TechnicalDataProvider.GetValue(mlfb, ikmaxPmdKey);
            properties.Add( (ikmaxPropertyCreator(ikmaxProperty), true) );
        }
    }

    /// <summary>
    /// Maps a (minimum voltage, category) key to a factory that wraps a technical-data value in the
    /// matching power property. It must share keys with m_PowerPmdKeys for a power property to
    /// appear.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int MinOperatingVoltage, IecUtilizationCategory UtilCategory), Func<ValueWithUnit, PropertyInfo>> m_PowerProperties =
    new Dictionary<(int, IecUtilizationCategory), Func<ValueWithUnit, PropertyInfo>>
    {
        [(400, IecUtilizationCategory.AC3)] = (value) => new PowerIecAc3At400VPropertyInfo(value, null),
        [(500, IecUtilizationCategory.AC3)] = (value) => new PowerIecAc3At500VPropertyInfo(value, null),
        [(690, IecUtilizationCategory.AC3)] = (value) => new PowerIecAc3At690VPropertyInfo(value, null)
    };

    /// <summary>
    /// Technical-data keys used to read the power value for a (minimum voltage, category) pair.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int MinOperatingVoltage, IecUtilizationCategory UtilCategory), string> m_PowerPmdKeys =
        new Dictionary<(int, IecUtilizationCategory), string>
        {
            [(400, IecUtilizationCategory.AC1)] = "PMD_AAG933_001_000",
            [(690, IecUtilizationCategory.AC1)] = "PMD_ACA167_001_000",
            [(400, IecUtilizationCategory.AC3)] = "PMD_AAG585_001_000",
            [(500, IecUtilizationCategory.AC3)] = "PMD_ABG973_001_000",
            [(690, IecUtilizationCategory.AC3)] = "PMD_ABG971_001_000"
        };

    /// <summary>
    /// Fixed category/voltage values per key. Unlike power, these need no technical-data lookup.
    /// </summary>
    private static readonly IReadOnlyDictionary<(int MinOperatingVoltage, IecUtilizationCategory UtilCategory), ValueWithUnit> m_UtilizationCategoryAndOperatingVoltageProperties =
       new Dictionary<(int, IecUtilizationCategory), ValueWithUnit>
       {
           [(400, IecUtilizationCategory.AC3)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac3At400V,
           [(500, IecUtilizationCategory.AC3)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac3At500V,
           [(690, IecUtilizationCategory.AC3)] = UtilizationCategoryAndOperatingVoltageIecPropertyInfo.Ac3At690V
       };

    /// <summary>
    /// Technical-data keys for the short-circuit breaking capacity, one per supported minimum
    /// voltage.
    /// </summary>
    private static readonly IReadOnlyDictionary<int, string> m_IkmaxPmdKeys =
        new Dictionary<int, string>
        {
            [400] = "PMD_ABQ353_001_000",
            [500] = "PMD_ACC451_001_000",
            [690] = "PMD_ACC452_001_000",
        };

    /// <summary>
    /// Factories for the breaking-capacity property, keyed by the same voltages as m_IkmaxPmdKeys.
    /// </summary>
    private static readonly IReadOnlyDictionary<int, Func<ValueWithUnit, PropertyInfo>> m_IkmaxProperties =
        new Dictionary<int, Func<ValueWithUnit, PropertyInfo>>
        {
            [400] = (value) => new ShortCircuitBreakingCapacityIecFenroMex400VPropertyInfo(value, null),
            [500] = (value) => new ShortCircuitBreakingCapacityIecFenroMex500VPropertyInfo(value, null),
            [690] = (value) => new ShortCircuitBreakingCapacityIecFenroMex690VPropertyInfo(value, null)
        };
}
