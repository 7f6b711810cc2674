/*
 * Builds filters for motor starter protectors. The one-argument GetImplementation maps contact and
 * switcher counts to a GreaterThanOrEqualFilter on either the Max* keys or accessory property
 * keys, and maps the target current to a RangeFilter. The two-argument one sends switch type, IEC
 * voltage and UL/CSA voltage choices to helpers. Those helpers pick a regex or a HasValueFilter
 * key from the value. Any id or value not listed yields a NullFilter.
 */
using System.Text.RegularExpressions;
using Cyravex.Business;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;

internal class FiltersMotorStarterProtector : ISpecificFilterFactory
{
    public FilterImplementation GetImplementation(FilterDefinition definition)
    {
        switch (definition.Id)
        {
            // Main-article counts use the Max* keys, as the contactor does, with MaxSwitchers
            // added for the switcher count.
            case "MainArticleSelection.NumberNOContacts":
                return new GreaterThanOrEqualFilter(definition, "MaxClosers");
            case "MainArticleSelection.NumberNCContacts":
                return new GreaterThanOrEqualFilter(definition, "MaxOpeners");
            case "MainArticleSelection.NumberSwitchers":
                return new GreaterThanOrEqualFilter(definition, "MaxSwitchers");

            case "MainArticleSelection.TargetCurrent":
                return new RangeFilter(definition, "PMD_AAE928_001_000", "PMD_AAG160_001_000");

            // Accessory counts use the same property keys as the contactor and load-feeder
            // accessory filters.
            case "AccessorySelection.NumberNOContacts":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP095_001_000");
            case "AccessorySelection.NumberNCContacts":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP094_001_000");

            case "AccessorySelection.NumberSwitchers":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP550_001_000");

            default:
                return new NullFilter(definition);
        }
    }

    public FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value)
    {
        switch (definition.Id)
        {
            case "MainArticleSelection.TypeOfSwitch":
                return TypeOfSwitch(definition, value);

            // The ids here are 'NetzspannungIEC' and 'NetzspannungULCSA', not the contactor's
            // 'VoltageIEC' and 'VoltageULCSA'. Definitions must carry these exact ids to reach the
            // helpers.
            case "MainArticleSelection.NetzspannungIEC":
                return VoltageIec(definition, value);

            case "MainArticleSelection.NetzspannungULCSA":
                return VoltageUlcsa(definition, value);

            default:
                return new NullFilter(definition);
        }
    }

    //================================================================
    // Schaltgeräteart TypeOfSwitch
    private static FilterImplementation TypeOfSwitch(FilterDefinition definition, ValueWithUnit value)
    {
        // Checks run in order and the first equal value wins. Each type keeps articles whose
        // number starts with its prefix; for example, 'Starterkombination' keeps numbers starting
        // with '3RV23'.
        if (value == "Motorschuetz".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RV20"));
        if (value == "MotorschuetzMitUeberlast".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RV21"));
        if (value == "Starterkombination".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RV23"));
        if (value == "Transformaterschuetz".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RV24"));
        return new NullFilter(definition);
    }

    //================================================================
    // Spannung VoltageListIEC
    private static FilterImplementation VoltageIec(FilterDefinition definition, ValueWithUnit value)
    {
        // Options are compared as literal strings, and any option outside the four listed gets a
        // NullFilter.
        if (value == "AC3_230V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABN928_001_000");
        if (value == "AC3_400V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_AAG585_001_000");
        if (value == "AC3_500V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABG973_001_000");
        if (value == "AC3_690V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABG971_001_000");
        return new NullFilter(definition);
    }

    //================================================================
    // Spannung VoltageListULCSA
    private static FilterImplementation VoltageUlcsa(FilterDefinition definition, ValueWithUnit value)
    {
        // These options map to the same four keys as the contactor's UL/CSA helper, but they are
        // matched by literal string, not through GetSuffix.
        if (value == "208V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU522_001_000");
        if (value == "240V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU523_001_000");
        if (value == "480V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU524_001_000");
        if (value == "600V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU525_001_000");
        return new NullFilter(definition);
    }
}
