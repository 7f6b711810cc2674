/*
 * Assembles, for a UL contactor, the ordered list of configurator properties, each paired with a
 * flag saying whether the user may edit it. Every variant seeds the list with the UL standard
 * entry, then appends operating-voltage, power and current entries chosen by the infeed's nominal
 * voltage, then control supply voltage, connection type, device size and contact count. The
 * instance overloads use the injected technical data provider and wrap each pair in a
 * ConfiguratorProperty. The static overload takes the provider as an argument and hands back the
 * raw pairs.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Dalrilin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.FeederDevicesConfiguratorProperties;

public class ContactorUlConfiguratorProperties : ContactorConfiguratorPropertiesBase
{
    /// <summary>
    /// Source of per-article technical values; asserted non-null at construction and shared by both
    /// instance overloads.
    /// </summary>
    private readonly ITechnicalDataProvider m_TechnicalDataProvider;

    public ContactorUlConfiguratorProperties(ITechnicalDataProvider technicalDataProvider)
    {
        ArgumentValidator.AssertNotNull(() => technicalDataProvider);
        m_TechnicalDataProvider = technicalDataProvider;
    }

    /// <summary>
    /// The article number and the control supply voltage type both come from the complemented
    /// article, so this path can pass a voltage type to the control supply step.
    /// </summary>
    public virtual IEnumerable<ConfiguratorProperty> GetProperties(IFeederUl                 feeder,
                                                                   IInfeedUl                 infeed,
                                                                   ComplementedMlfb          complementedMlfb)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => complementedMlfb);

        IUlElectricalNetProperties? electricalNet = infeed?.ElectricalNet;
        string mlfbArticle = complementedMlfb.ArticleMlfb;
        // The UL standard entry is always first and writable, whatever the net voltage or article
        // data turn out to be.
        List<(PropertyInfo propertyInfo, bool writable)> properties = new()
        {
            (new StandardPropertyInfo(StandardPropertyInfo.Ul), true)
        };

        // Append order is the order the properties are returned in, so reordering these calls
        // changes the configurator's property sequence.
        AddVoltageAndCurrentProperties(electricalNet, complementedMlfb?.ArticleMlfb, m_TechnicalDataProvider, properties);
        AddControlSupplyVoltageProperties(mlfbArticle, complementedMlfb.ControlVoltageCapability.ControlSupplyVoltageType, m_TechnicalDataProvider, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(complementedMlfb?.ArticleMlfb, m_TechnicalDataProvider, properties);
        AddNumberOfContactsProperties(mlfbArticle, m_TechnicalDataProvider, properties);

        // Select is deferred, so each enumeration of the result builds fresh ConfiguratorProperty
        // objects from the same filled list.
        return properties.Select(p => new ConfiguratorProperty(p.propertyInfo, p.writable));
    }

    /// <summary>
    /// Same sequence as the complemented overload, but only a bare article number is known here.
    /// </summary>
    public virtual IEnumerable<ConfiguratorProperty> GetProperties(IFeederUl                 feeder,
                                                                   IInfeedUl                 infeed,
                                                                   string                    mlfb)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => mlfb);

        IUlElectricalNetProperties? electricalNet = infeed?.ElectricalNet;
        List<(PropertyInfo propertyInfo, bool writable)> properties = new()
        {
            (new StandardPropertyInfo(StandardPropertyInfo.Ul), true)
        };

        AddVoltageAndCurrentProperties(electricalNet, mlfb, m_TechnicalDataProvider, properties);

        // No control supply voltage type is available from a plain article number, so this call
        // takes only the number and provider.
        AddControlSupplyVoltageProperties(mlfb, m_TechnicalDataProvider, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(mlfb, m_TechnicalDataProvider, properties);
        AddNumberOfContactsProperties(mlfb, m_TechnicalDataProvider, properties);

        return properties.Select(p => new ConfiguratorProperty(p.propertyInfo, p.writable));
    }

    /// <summary>
    /// Static twin of the complemented overload for callers without an instance; it returns the
    /// list itself rather than wrapping each pair.
    /// </summary>
    public static IEnumerable<(PropertyInfo propertyInfo, bool writable)> GetProperties(IFeederUl                 feeder,
                                                                                        IInfeedUl                 infeed,
                                                                                        ComplementedMlfb          complementedMlfb,
                                                                                        ITechnicalDataProvider    technicalDataProvider)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => complementedMlfb);
        ArgumentValidator.AssertNotNull(() => technicalDataProvider);

        IUlElectricalNetProperties? electricalNet = infeed?.ElectricalNet;
        string mlfbArticle = complementedMlfb.ArticleMlfb;
        List<(PropertyInfo propertyInfo, bool writable)> properties = new()
        {
            (new StandardPropertyInfo(StandardPropertyInfo.Ul), true)
        };

        AddVoltageAndCurrentProperties(electricalNet, complementedMlfb?.ArticleMlfb, technicalDataProvider, properties);

        AddControlSupplyVoltageProperties(mlfbArticle, complementedMlfb.ControlVoltageCapability.ControlSupplyVoltageType, technicalDataProvider, properties);
        AddConnectionTypeProperties(feeder.ConnectionType, properties);
        AddDeviceSizeProperties(complementedMlfb?.ArticleMlfb, technicalDataProvider, properties);
        AddNumberOfContactsProperties(mlfbArticle, technicalDataProvider, properties);

        return properties;
    }

    /// <summary>
    /// Maps the nominal voltage to one rating group: AC240 to 240 V, AC480 and AC480Y_277 to 480 V,
    /// AC600 and AC600Y_347 to 600 V. A null net or any other voltage adds nothing, and the list
    /// moves on to the control supply entries.
    /// </summary>
    private static void AddVoltageAndCurrentProperties(IUlElectricalNetProperties?               electricalNet,
                                                       string?                                   mlfb,
                                                       ITechnicalDataProvider                    technicalDataProvider,
                                                       ICollection<(PropertyInfo propertyInfo, bool writable)> properties)
    {
        // Example: an AC480Y_277 infeed takes the 480 V branch, giving UL standard, utilization
        // category at 480 V, then 480 V power and current if the provider has values for them.
        switch (electricalNet?.NominalVoltage)
        {
            case UlMainCircuitVoltage.AC240:
                AddVoltageAndCurrentPropertiesAC240(mlfb, technicalDataProvider, properties);
                return;
            case UlMainCircuitVoltage.AC480:
            case UlMainCircuitVoltage.AC480Y_277:
                AddVoltageAndCurrentPropertiesAC480(mlfb, technicalDataProvider, properties);
                return;
            case UlMainCircuitVoltage.AC600:
            case UlMainCircuitVoltage.AC600Y_347:
                AddVoltageAndCurrentPropertiesAC600(mlfb, technicalDataProvider, properties);
                break;
        }
    }

    /// <summary>
    /// Adds the 600 V utilization category unconditionally, then power and current only when the
    /// provider returns a value for each key.
    /// </summary>
    private static void AddVoltageAndCurrentPropertiesAC600(string? mlfb, ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo propertyInfo, bool writable)> properties)
    {
        properties.Add(new(new UtilizationCategoryAndOperatingVoltageUlPropertyInfo(
            UtilizationCategoryAndOperatingVoltageUlPropertyInfo.At600V), true));

        // The property pattern matches only a non-null result, so missing data for this article
        // simply skips the entry instead of adding an empty one.
        if (technicalDataProvider.GetValue(mlfb, "PMD_ABU525_001_000") is { } powerValue)
        {
            properties.Add(new(new PowerUlAt600VPropertyInfo(powerValue), true));
        }

        if (technicalDataProvider.GetValue(mlfb, "PMD_ABU585_001_000") is { } currentValue)
        {
            // Unlike the other power and current entries in this class, this current entry is
            // added with its writable flag set to false.
            properties.Add(new(new CurrentUlAt600VPropertyInfo(currentValue), false));
        }
    }

    /// <summary>
    /// Same shape as the 600 V group, but both the power and the current entry here are added as
    /// writable.
    /// </summary>
    private static void AddVoltageAndCurrentPropertiesAC480(string? mlfb, ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo propertyInfo, bool writable)> properties)
    {
        properties.Add(new(new UtilizationCategoryAndOperatingVoltageUlPropertyInfo(
            UtilizationCategoryAndOperatingVoltageUlPropertyInfo.At480V), true));

        if (technicalDataProvider.GetValue(mlfb, "PMD_ABU524_001_000") is { } powerValue)
        {
            properties.Add(new(new PowerUlAt480VPropertyInfo(powerValue), true));
        }

        if (technicalDataProvider.GetValue(mlfb, "PMD_ABU584_001_000") is { } currentValue)
        {
            properties.Add(new(new CurrentUlAt480VPropertyInfo(currentValue), true));
        }
    }

    /// <summary>
    /// The 240 V group reads only a power value, so no current entry is ever added for a 240 V net.
    /// </summary>
    private static void AddVoltageAndCurrentPropertiesAC240(string? mlfb, ITechnicalDataProvider technicalDataProvider, ICollection<(PropertyInfo propertyInfo, bool writable)> properties)
    {
        properties.Add(new(new UtilizationCategoryAndOperatingVoltageUlPropertyInfo(
            UtilizationCategoryAndOperatingVoltageUlPropertyInfo.At240V), true));

        if (technicalDataProvider.GetValue(mlfb, "PMD_ABU523_001_000") is { } powerValue)
        {
            properties.Add(new(new PowerUlAt240VPropertyInfo(powerValue), true));
        }
    }
}
