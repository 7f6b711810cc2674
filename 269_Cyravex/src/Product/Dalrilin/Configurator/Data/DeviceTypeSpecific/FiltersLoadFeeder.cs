/*
 * Builds filters for load feeders, which span several device families in one selection. Ids carry
 * a suffix naming the family or accessory group, such as '_(3RA21/3RA22)' or '_Contactor', and
 * each case maps to a fixed property key or article-number prefix. The one-argument
 * GetImplementation covers counts and the current range, while the two-argument one translates the
 * chosen switch type or voltage. Unknown ids and unlisted values yield a NullFilter.
 */
using System.Text.RegularExpressions;
using Cyravex.Business;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;

internal class FiltersLoadFeeder : ISpecificFilterFactory
{
    public FilterImplementation GetImplementation(FilterDefinition definition)
    {
        switch (definition.Id)
        {
            // The current is matched as a range between two property keys, the same pair the
            // overload relay and the starter protector use for TargetCurrent.
            case "MainArticleSelection.CurrentIEC_AC3_400V_(3RA21/3RA22)":
                return new RangeFilter(definition, "PMD_AAE928_001_000", "PMD_AAG160_001_000"); // Starter / Wendestarter

            case "AccessorySelection.NumberNOContacts_Contactor":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP095_001_000");
            case "AccessorySelection.NumberNCContacts_Contactor":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP094_001_000");

            case "AccessorySelection.OpenersCountDelayed_Contactor":
                return new GreaterThanOrEqualFilter(definition, "PMD_AAD379_001_000");
            case "AccessorySelection.ClosersCountDelayed_Contactor":
                return new GreaterThanOrEqualFilter(definition, "PMD_AAD329_001_000");
            case "AccessorySelection.SwitcherCountDelayed_Contactor":
                return new GreaterThanOrEqualFilter(definition, "PMD_AAE068_001_000");

            // The contactor and motor starter protector variants share the NO and NC property
            // keys. Only the id differs, so each selection gets its own filter over the same data.
            case "AccessorySelection.NumberNOContacts_MotorStarterProtector":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP095_001_000");
            case "AccessorySelection.NumberNCContacts_MotorStarterProtector":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP094_001_000");
            case "AccessorySelection.NumberSwitchers_MotorStarterProtector":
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

            case "MainArticleSelection.VoltageIEC_(3RA23/3RA24)":
                return VoltageIec2324(definition, value);
            case "MainArticleSelection.VoltageIEC_(3RA21/3RA22)":
                return VoltageIec2122(definition, value);

            // The two families read the control supply type from different property keys, and
            // neither case looks at the chosen value.
            case "MainArticleSelection.ControlSupplyVoltageType_(3RA21/3RA22)":
                return new EqualFilter(definition, "PMD_ABX583_001_000");
            case "MainArticleSelection.ControlSupplyVoltageType_(3RA23/3RA24)":
                return new EqualFilter(definition, "PMD_AAE082_001_000");

            default:
                return new NullFilter(definition);
        }
    }

    //================================================================
    // Schaltgeräteart TypeOfSwitch
    private static FilterImplementation TypeOfSwitch(FilterDefinition definition, ValueWithUnit value)
    {
        // Each switch type is selected by article-number prefix; for example, 'Wendestarter' keeps
        // only numbers starting with '3RA22'. An unlisted type gets a NullFilter.
        if (value == "DirektStarter".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RA21"));
        if (value == "Wendestarter".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RA22"));
        if (value == "Wendekombination".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RA23"));
        if (value == "Stern-Dreieck-Kombination".As(Unit.String))
            return new RegexFilter(
                definition,
                new Regex(@"^3RA24"));
        return new NullFilter(definition);
    }

    //================================================================
    // Spannung VoltageListIEC
    private static FilterImplementation VoltageIec2324(FilterDefinition definition, ValueWithUnit value)
    {
        // The value is compared with the literal option string, not with a GetSuffix result; only
        // AC3_400V produces a filter.
        if (value == "AC3_400V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_AAG585_001_000");
        return new NullFilter(definition);
    }

    /// <summary>
    /// Same mapping as VoltageIec2324: AC3_400V becomes a HasValueFilter on the same key, and
    /// anything else becomes a NullFilter.
    /// </summary>
    private static FilterImplementation VoltageIec2122(FilterDefinition definition, ValueWithUnit value)
    {
        if (value == "AC3_400V".As(Unit.String))
            return new HasValueFilter(definition, "PMD_AAG585_001_000");

        return new NullFilter(definition);
    }
}
