/*
 * Hides accessories whose voltage cannot work with the selected main module. The evaluator pairs
 * each available article with the selected main module and lets HasConflicts decide; on a clash
 * CreateFact asserts a hide fact holding the accessory's Mlfb. HasConflicts lets regex-listed
 * articles and articles of unknown voltage type through, hides opposite AC/DC types, and otherwise
 * compares DC, 50 Hz and 60 Hz ranges read by GetRange, hiding on the first pair that is defined
 * on both sides yet disjoint.
 */
using System.Text.RegularExpressions;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Rules;

/// <summary>
///     This rule hides available accessories that have no overlapping voltage range with the main module.
///     DC (Direct Current, Gleichstrom) and AC (Alternating Current, Wechselstrom) are always exclusive.
/// </summary>
internal class HideByVoltage : Rule<IProductData>
{
    private const string VoltageTypeKey = "PMD_AAE082_001_000";

    /// <summary>
    /// Accessories whose Mlfb fully matches either pattern are never hidden by this rule; the dot
    /// accepts any single character at that position.
    /// </summary>
    private static readonly Regex NotFilteredArticlesRegex =
        new("^3RH2924-1GP11$|^3RH2914-.GP11$");

    private static readonly ValueWithUnit VoltageTypeAc = ValueWithUnit.Create("AC", Unit.String);
    private static readonly ValueWithUnit VoltageTypeDc = ValueWithUnit.Create("DC", Unit.String);

    /// <summary>
    /// Accessory and main module use different keys for the same quantity, so each range is read
    /// with its own exact/min/max triple.
    /// </summary>
    private const string AccessoryVoltageDcKey = "PMD_AAG727_001_000";
    private const string AccessoryVoltageDcMinKey = "PMD_AAG803_001_000";
    private const string AccessoryVoltageDcMaxKey = "PMD_AAG858_001_000";

    private const string AccessoryVoltageAc50HzKey = "PMD_AAH923_001_000";
    private const string AccessoryVoltageAc50HzMinKey = "PMD_AAH693_001_000";
    private const string AccessoryVoltageAc50HzMaxKey = "PMD_AAH812_001_000";

    private const string AccessoryVoltageAc60HzKey = "PMD_AAH838_001_000";
    private const string AccessoryVoltageAc60HzMinKey = "PMD_AAH928_001_000";
    private const string AccessoryVoltageAc60HzMaxKey = "PMD_AAH694_001_000";

    private const string MainModuleVoltageDcKey = "PMD_AAE901_001_000";
    private const string MainModuleVoltageDcMinKey = "PMD_AAG711_001_000";
    private const string MainModuleVoltageDcMaxKey = "PMD_AAH319_001_000";

    private const string MainModuleVoltageAc50HzKey = "PMD_ABX887_001_000";
    private const string MainModuleVoltageAc50HzMinKey = "PMD_AAH974_001_000";
    private const string MainModuleVoltageAc50HzMaxKey = "PMD_AAH731_001_000";

    private const string MainModuleVoltageAc60HzKey = "PMD_ABX888_001_000";
    private const string MainModuleVoltageAc60HzMinKey = "PMD_AAH724_001_000";
    private const string MainModuleVoltageAc60HzMaxKey = "PMD_AAH797_001_000";

    /// <summary>
    /// Both ends of both ranges must be non-null; GetRange returns null ends for missing data, so
    /// absent values skip the comparison instead of causing a hide.
    /// </summary>
    private static bool AreRangesDefined(Range<ValueWithUnit> range1, Range<ValueWithUnit> range2)
    {
        return
            !range1.Min.IsNull && !range1.Max.IsNull &&
            !range2.Min.IsNull && !range2.Max.IsNull;
    }

    private static void CreateFact(
        HideWithoutAccessoryGroupFact fact,
        AvailableArticleFact accessory,
        SelectedMainModuleFact mainModule)
    {
        fact.Mlfb = accessory.Mlfb;
    }

    protected override Evaluator GetEval() =>
        For<AvailableArticleFact>()
            .AndFor<SelectedMainModuleFact>()
            .Where(HasConflicts)
            .Assert<HideWithoutAccessoryGroupFact>(CreateFact);

    /// <summary>
    /// Prefers an exact value as a zero-width range (24 becomes 24..24), then a min/max pair; if
    /// either end is missing, both ends come back null.
    /// </summary>
    private Range<ValueWithUnit> GetRange(string mlfb, string exactKey, string minKey, string maxKey)
    {
        var exact = Data.GetProperty(mlfb, exactKey);
        if (!exact.IsNull)
        {
            return new Range<ValueWithUnit>(exact, exact);
        }

        var min = Data.GetProperty(mlfb, minKey);
        var max = Data.GetProperty(mlfb, maxKey);
        if (!min.IsNull && !max.IsNull)
        {
            return new Range<ValueWithUnit>(min, max);
        }

        var nullValue = ValueWithUnit.CreateNull(Unit.Number);
        return new Range<ValueWithUnit>(nullValue, nullValue);
    }

    private bool HasConflicts(AvailableArticleFact accessory, SelectedMainModuleFact mainModule)
    {
        var mainMlfb = mainModule.Mlfb;
        var accessoryMlfb = accessory.Mlfb;

        if (NotFilteredArticlesRegex.IsMatch(accessoryMlfb))
        {
            return false;
        }

        var mainVoltageType = Data.GetProperty(mainMlfb, VoltageTypeKey);
        var accessoryVoltageType = Data.GetProperty(accessoryMlfb, VoltageTypeKey);
        // A missing voltage type on either side means no conflict, and none of the range checks
        // below is reached.
        if (mainVoltageType.IsNull || accessoryVoltageType.IsNull)
        {
            return false;
        }

        // DC against AC in either direction clashes regardless of voltage values; any other type
        // pairing falls through to the range checks.
        if (mainVoltageType == VoltageTypeDc && accessoryVoltageType == VoltageTypeAc)
        {
            return true;
        }

        if (mainVoltageType == VoltageTypeAc && accessoryVoltageType == VoltageTypeDc)
        {
            return true;
        }

        var mainDcRange = GetRange(mainMlfb, MainModuleVoltageDcKey, MainModuleVoltageDcMinKey, MainModuleVoltageDcMaxKey);
        var accessoryDcRange = GetRange(accessoryMlfb, AccessoryVoltageDcKey, AccessoryVoltageDcMinKey, AccessoryVoltageDcMaxKey);
        // Each kind is checked on its own and the first disjoint pair returns true, e.g. accessory
        // DC 24..24 against main DC 110..230 hides the accessory whatever the AC ranges are.
        if (AreRangesDefined(accessoryDcRange, mainDcRange) && !HasOverlap(accessoryDcRange, mainDcRange))
        {
            return true;
        }

        var main50Hz = GetRange(mainMlfb, MainModuleVoltageAc50HzKey, MainModuleVoltageAc50HzMinKey, MainModuleVoltageAc50HzMaxKey);
        var accessory50Hz = GetRange(accessoryMlfb, AccessoryVoltageAc50HzKey, AccessoryVoltageAc50HzMinKey, AccessoryVoltageAc50HzMaxKey);
        if (AreRangesDefined(accessory50Hz, main50Hz) && !HasOverlap(accessory50Hz, main50Hz))
        {
            return true;
        }

        var main60Hz = GetRange(mainMlfb, MainModuleVoltageAc60HzKey, MainModuleVoltageAc60HzMinKey, MainModuleVoltageAc60HzMaxKey);
        var accessory60Hz = GetRange(accessoryMlfb, AccessoryVoltageAc60HzKey, AccessoryVoltageAc60HzMinKey, AccessoryVoltageAc60HzMaxKey);
        if (AreRangesDefined(accessory60Hz, main60Hz) && !HasOverlap(accessory60Hz, main60Hz))
        {
            return true;
        }

        // Reached when no kind had both ranges defined and disjoint, including when neither
        // article has any range data.
        return false;
    }

    private static bool HasOverlap(Range<ValueWithUnit> range1, Range<ValueWithUnit> range2)
    {
        // Strict comparisons let ranges sharing only an endpoint overlap: 24..110 against 110..230
        // gives 24 > 230 false and 110 < 110 false; 24..48 against 110..230 fails on 48 < 110.
        return
            !(range1.Min > range2.Max) &&
            !(range1.Max < range2.Min);
    }
}
