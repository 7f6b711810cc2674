/*
 * Builds the filters for contactor selections. Each filter is bound to a product-data property key
 * or to an article-number pattern. The one-argument GetImplementation handles count definitions,
 * each mapped to a GreaterThanOrEqualFilter over a fixed key. The two-argument one dispatches on
 * the definition id to helpers that translate the chosen value: mounting choices go through the
 * shared ContactorRegexes table, and voltage choices are compared with option suffixes. Ids or
 * values that are not recognized yield a NullFilter, not an exception.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cyravex.Business;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;

/// <summary>
/// Holds the article-number patterns used by Installation. The dictionary is static and built once,
/// so every FiltersContactor instance shares it.
/// </summary>
public static class ContactorRegexes
{
    /// <summary>
    /// Keys are option values wrapped with Unit.String, so a selected value finds its pattern only
    /// when it compares equal to a key. The patterns test the character after the second dash of a
    /// number shaped as seven characters, dash, five characters, dash. 'stehend' needs '1' there
    /// and 'haengend' needs '2'. 'senkrecht' takes any other character, as in 'ABCDEFG-HIJKL-3', or
    /// a number with a single dash, as in 'ABCDEFG-HIJ'.
    /// </summary>
    public static Dictionary<ValueWithUnit, Regex> InstallationFilters { get; } = new()
    {
        { "senkrecht".As(Unit.String), new Regex(@"^.......-.....-[^12]|^.......-[^-]*$") },
        { "stehend".As(Unit.String), new Regex(@"^.......-.....-1") },
        { "haengend".As(Unit.String), new Regex(@"^.......-.....-2") },
    };
}

/// <summary>
/// Maps filter-definition ids to filter objects for contactors. It keeps no state of its own.
/// </summary>
internal class FiltersContactor : ISpecificFilterFactory
{
    /// <summary>
    /// Handles definitions that need no chosen value. Main-article contact counts compare against
    /// MaxClosers or MaxOpeners, and accessory counts use the property keys below.
    /// </summary>
    public FilterImplementation GetImplementation(FilterDefinition definition)
    {
        switch (definition.Id)
        {
            case "MainArticleSelection.NumberNOContacts":
                return new GreaterThanOrEqualFilter(definition, "MaxClosers");
            case "MainArticleSelection.NumberNCContacts":
                return new GreaterThanOrEqualFilter(definition, "MaxOpeners");

            case "AccessorySelection.NumberNOContacts":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP095_001_000");
            case "AccessorySelection.NumberNCContacts":
                return new GreaterThanOrEqualFilter(definition, "PMD_ABP094_001_000");

            case "AccessorySelection.OpenersCountDelayed":
                return new GreaterThanOrEqualFilter(definition, "PMD_AAD379_001_000");
            case "AccessorySelection.ClosersCountDelayed":
                return new GreaterThanOrEqualFilter(definition, "PMD_AAD329_001_000");
            case "AccessorySelection.SwitcherCountDelayed":
                return new GreaterThanOrEqualFilter(definition, "PMD_AAE068_001_000");

            default:
                return new NullFilter(definition);
        }
    }

    /// <summary>
    /// Handles definitions whose filter depends on the picked option. The id picks the helper, and
    /// the helper picks the filter from the value.
    /// </summary>
    public FilterImplementation GetImplementation(FilterDefinition definition, ValueWithUnit value)
    {
        switch (definition.Id)
        {
            case "MainArticleSelection.VoltageIEC":
                return VoltageIec(definition, value);

            case "MainArticleSelection.Einbaulage":
                return Installation(definition, value);

            case "MainArticleSelection.VoltageULCSA":
                return VoltageUlcsa(definition, value);

            // The chosen value is not used here; the EqualFilter is built from the definition and
            // the key alone.
            case "MainArticleSelection.ControlSupplyVoltageType":
                return new EqualFilter(definition, "PMD_AAE082_001_000");

            default:
                return new NullFilter(definition);
        }
    }

    private static FilterImplementation Installation(
        FilterDefinition definition,
        ValueWithUnit value)
    {
        // Checking ContainsKey first avoids the KeyNotFoundException the indexer would throw for
        // an option without a pattern; such a value gets a NullFilter.
        if (ContactorRegexes.InstallationFilters.ContainsKey(value)
            == false)
            return new NullFilter(definition);
        return new RegexFilter(definition, ContactorRegexes.InstallationFilters[value]);
    }

    /// <summary>
    /// Maps each IEC voltage option to a HasValueFilter on its own property key. The tests run top
    /// to bottom and the first equal option wins.
    /// </summary>
    private static FilterImplementation VoltageIec(
        FilterDefinition definition,
        ValueWithUnit value)
    {
        // The expected value is rebuilt from the full option id through GetSuffix on each test, so
        // value must equal that suffix wrapped as a string value.
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC1_230V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ACA165_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC1_400V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_AAG933_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC1_690V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ACA167_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC1_1000V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ACH665_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC3_230V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABN928_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC3_400V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_AAG585_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC3_500V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP740_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC3_690V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABG971_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.AC3_1000V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ACH666_001_000");

        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC3_24V_1Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP067_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC3_110V_1Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP072_001_000");

        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC3_24V_2Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP073_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC3_110V_2Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP074_001_000");

        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC3_24V_3Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP075_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC3_110V_3Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP076_001_000");

        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC1_24V_1Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP061_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC1_110V_1Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP062_001_000");

        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC1_24V_2Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP063_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC1_110V_2Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP064_001_000");

        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC1_24V_3Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP065_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageIEC.DC1_110V_3Bahn").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABP066_001_000");

        // Any option not listed above, for example one added to the option list without a case
        // here, ends in a NullFilter.
        return new NullFilter(definition);
    }

    //================================================================
    // Spannung VoltageListULCSA
    private static FilterImplementation VoltageUlcsa(
        FilterDefinition definition,
        ValueWithUnit value)
    {
        // Uses the same scheme as VoltageIec for the four UL/CSA options; anything else falls
        // through to a NullFilter.
        if (value == GetSuffix("MainArticleSelection.VoltageULCSA.208V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU522_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageULCSA.240V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU523_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageULCSA.480V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU524_001_000");
        if (value == GetSuffix("MainArticleSelection.VoltageULCSA.600V").As(Unit.String))
            return new HasValueFilter(definition, "PMD_ABU525_001_000");
        return new NullFilter(definition);
    }

    /// <summary>
    /// Delegates to MainArticleSelectionIds.GetSuffix, so both voltage helpers derive option values
    /// from the same ids.
    /// </summary>
    private static string GetSuffix(string id)
    {
        return Business.SelectionTool.Constants.MainArticleSelectionIds.GetSuffix(id);
    }
}
