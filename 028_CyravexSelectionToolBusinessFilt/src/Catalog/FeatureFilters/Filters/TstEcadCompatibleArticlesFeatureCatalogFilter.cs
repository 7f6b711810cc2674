/*
 * Narrows catalog listings to a fixed set of article numbers and catalog ids while its feature
 * flag is in the enabled mode, and can also export that set as semicolon-separated text.
 * GetFilterItems asks the feature service for the current mode on each call, then keeps folders,
 * filters, permitted article numbers and permitted ids. WorkingMlfbsAsList uses the same static
 * sets plus the product service to group each permitted article by device type and article group.
 * All four sets are static, built once per process, and only read afterwards.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;
using Cyravex.Shared.FeatureFlag;

using System.Text;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters;

internal class TstEcadCompatibleArticlesFeatureCatalogFilter : CatalogFeatureFilterBase
{
    /// <summary>
    /// Article numbers that are excluded even when AllowedMlfbs lists them; both the filter and the
    /// export test AllowedMlfbs and then subtract this set, so an entry here wins over the same
    /// entry there. Several entries, such as 6ES7134-6GD01-0BA1, appear in both sets and are
    /// therefore dropped. Matching is exact and case-sensitive, as the default string comparer is
    /// used.
    /// </summary>
    private static HashSet<string> ForbiddenMlfbs
    {
        get;
    } = new HashSet<string>
    {
        "6ES7131-6BF01-0AA0",
        "6ES7131-6BF01-0BA0",
        "6ES7131-6BF61-0AA0",
        "6ES7131-6BH01-0BA0",
        "6ES7131-6FD01-0BB1",

        "6ES7132-6BF01-0AA0",
        "6ES7132-6BF01-0BA0",
        "6ES7132-6BF61-0AA0",
        "6ES7132-6BH00-0AA0",
        "6ES7132-6BH01-0BA0",
        "6ES7132-6FD00-0CU0",
        "6ES7132-6GD51-0BA0",

        "6ES7134-6GD01-0BA1",
        "6ES7134-6HD01-0BA1",
        "6ES7134-6PA00-0CU0",
        "6ES7134-6PA20-0CU0",
        "6ES7134-6TD00-0CA1",

        "6ES7136-6AA00-0CA1",

        "6ES7511-1AL03-0AB0",
        "6ES7511-1CK01-0AB0",
        "6ES7511-1FK02-0AB0",
        "6ES7511-1UL03-0AB0",

        "6ES7512-1CK01-0AB0",

        "6ES7513-1AL02-0AB0",
        "6ES7513-1FL02-0AB0",

        "6ES7515-2UM01-0AB0",

        "6ES7518-4AX00-1AC0",
        "6ES7518-4FX00-1AC0",

        "3RK1308-0AE00-0CP0",
        "3RK1308-0BE00-0CP0",
        "3RK1308-0CB00-0CP0",
        "3RK1308-0CC00-0CP0",
        "3RK1308-0CD00-0CP0",
        "3RK1308-0CE00-0CP0",
        "3RK1308-0DB00-0CP0",
        "3RK1308-0DC00-0CP0",
        "3RK1308-0DD00-0CP0",
        "3RK1308-0DE00-0CP0",

        "3RK1908-1EA00-1BP0",

        "6FE1242-6TM10-0BB1",

        "6GK7543-1MX00-0XE0",

        "7MH4980-1AA01",
        "7MH4980-2AA01",
        "7MH4134-6LB00-0DA0",

        "3RK7137-6SA00-0BC1",
        "3RK7136-6SC00-0BC1",

        "6ES7521-7EH00-0AB0",
        "6ES7522-5EH00-0AB0"
    };

    /// <summary>
    /// Article numbers an item's Mlfb must match for the item to pass by article number; a match
    /// counts only if ForbiddenMlfbs does not also hold it. An item can still pass without a match
    /// here, through its Id or by being a folder or filter.
    /// </summary>
    private static HashSet<string> AllowedMlfbs
    {
        get;
    } = new HashSet<string>
    {
        "6ES7135-6HD00-0BA1",
        "6ES7135-6GB00-0BA1",
        "6ES7135-6HB00-0CA1",
        "6ES7135-6FB00-0BA1",
        "6ES7135-6HB00-0DA1",

        "6ES7134-6GD01-0BA1",
        "6ES7134-6GF00-0AA1",
        "6ES7134-6HD01-0BA1",
        "6ES7134-6JD00-0CA1",
        "6ES7134-6FF00-0AA1",
        "6ES7134-6JF00-0CA1",
        "6ES7134-6HB00-0CA1",
        "6ES7134-6TD00-0CA1",
        "6ES7134-6GB00-0BA1",
        "6ES7136-6AA00-0CA1",
        "6ES7134-6HB00-0DA1",
        "6ES7134-6PA01-0BD0",
        "6ES7134-6FB00-0BA1",
        "6ES7134-6PA20-0BD0",
        "6ES7134-6PA20-0CU0",
        "7MH4134-6LB00-0DA0",
        "6ES7134-6PA00-0CU0",

        "3NJ6920-3BE21",
        "4NC5112-0CB21",

        "6ES7193-6BP00-0BA0",
        "6ES7193-6BP00-0DA0",
        "6ES7193-6BP20-0BA0",
        "6ES7193-6BP20-0DA0",
        "6ES7193-6BP20-0BB1",
        "3RK1908-0AP00-0DP0",
        "6ES7193-6BP20-0BB0",
        "6ES7193-6BP40-0BA1",
        "6ES7193-6BP20-0BF0",
        "6ES7193-6BP00-0BA1",
        "3RK1908-0AP00-0AP0",
        "6ES7193-6BP40-0DA1",
        "6ES7193-6BP00-0BD0",
        "6ES7193-6BP00-0DA1",

        "6ES7193-6UP00-0DP1",
        "6ES7193-6UP00-0BP1",
        "6ES7193-6UP00-0BP2",
        "3RK1908-0AP00-0CP0",
        "6ES7193-6BN00-0NE0",
        "6ES7193-6UP00-0DP2",
        "3RK1908-0AP00-0BP0",

        "6ES7132-6BH01-0BA0",
        "6ES7132-6BF01-0BA0",
        "6ES7132-6BF01-0CA0",
        "6ES7132-6BD21-0BA0",
        "6ES7136-6DB00-0CA0",
        "6ES7132-6BH00-0AA0",
        "6ES7132-6HD01-0BB1",
        "6ES7136-6DC00-0CA0",
        "6ES7132-6BD21-0CA0",
        "6ES7132-6BF01-0AA0",
        "6ES7132-6GD51-0BA0",
        "6ES7136-6RA00-0BF0",
        "6ES7132-6FD00-0BB1",
        "6ES7132-6BF61-0AA0",
        "6ES7132-6BD20-0DA0",
        "6ES7132-6MD00-0BB1",
        "6ES7132-6FD00-0CU0",

        "6ES7131-6BH01-0BA0",
        "6ES7131-6BF01-0BA0",
        "6ES7136-6BA00-0CA0",
        "6ES7131-6BF00-0CA0",
        "6ES7131-6BF01-0AA0",
        "6ES7131-6TF00-0CA0",
        "6ES7131-6FD01-0BB1",
        "6ES7131-6BF61-0AA0",
        "6ES7131-6BF00-0DA0",

        "6ES7155-6AA01-0BN0",
        "6ES7155-6AU00-0CN0",
        "6ES7155-6AU01-0BN0",
        "6ES7155-6AR00-0AN0",
        "6ES7155-6BA00-0CN0",
        "6ES7155-6AU00-0DN0",

        "6ES7137-6AA00-0BA0",
        "6ES7137-6BD00-0BA0",
        "6ES7545-5DA00-0AB0",

        "3RK7137-6SA00-0BC1",
        "6GK7542-6UX00-0XE0",
        "6GK7542-6VX00-0XE0",
        "6GK7543-6WX00-0XE0",
        "3RK7136-6SC00-0BC1",

        "6ES7510-1SJ01-0AB0",
        "6ES7510-1DK03-0AB0",
        "3RW4928-8VB00",
        "3RK1308-0AD00-0CP0",
        "3RK1308-0AC00-0CP0",
        "3RK1308-0CD00-0CP0",
        "3RK1308-0CC00-0CP0",
        "3RK1308-0AE00-0CP0",
        "3RK1308-0AB00-0CP0",
        "3RK1308-0DC00-0CP0",
        "3RK1308-0BC00-0CP0",
        "3RK1308-0BD00-0CP0",
        "3RK1308-0CB00-0CP0",
        "3RK1308-0BB00-0CP0",
        "3RK1308-0CE00-0CP0",
        "3RK1308-0DD00-0CP0",
        "3RK1308-0DB00-0CP0",
        "3RK1908-1AA00-0BP0",
        "3RK1908-1EA00-1BP0",
        "3RK1308-0DE00-0CP0",
        "3RK1908-1DA00-2BP0",
        "3RK1308-0BE00-0CP0",

        "8WA1805",

        "6ES7512-1SK01-0AB0",
        "6ES7512-1DM03-0AB0",

        "6ES7193-6TP00-0TP2",
        "6ES7193-6TP00-0TP1",
        "6ES7193-6TP00-0TN0",
        "6ES7193-6TP00-0TP0",

        "6ES7136-6PA00-0BC0",

        "6ES7133-6CV15-1AM0",
        "3RK1908-1CA00-0BP0",
        "6ES7133-6CV20-1AM0",

        "6ES7677-2AA31-0EB0",
        "6ES7677-2AA41-0FB0",
        "6ES7677-2FA31-0EB0",
        "6ES7677-2FA41-0FB0",
        "6ES7677-2FA41-0FK0",
        "6ES7677-2FA41-0FM0",
        "6ES7677-2FA41-0FL0",
        "6ES7677-2AA41-0FK0",
        "6ES7677-2AA41-0FM0",
        "6ES7677-2AA41-0FL0",

        "6ES7193-6AS00-0AA0",

        "6EP7133-6AE00-0BN0",
        "6EP7133-6AB00-0BN0",

        "7MH4138-6AA00-0BA0",
        "6ES7138-6BA00-0BA0",
        "6ES7138-6AA00-0BA0",
        "6ES7134-6PA01-0BD0",
        "6ES7134-6PA20-0BD0",
        "6ES7138-6DB00-0BB1",
        "6ES7138-6CG00-0BA0",
        "6FE1242-6TM10-0BB1",
        "6ES7532-5HF00-0AB0",
        "6ES7532-5HD00-0AB0",
        "6ES7532-5ND00-0AB0",
        "6ES7532-5NB00-0AB0",
        "6ES7534-7QE00-0AB0",
        "6ES7531-7KF00-0AB0",
        "6ES7531-7PF00-0AB0",
        "6ES7531-7NF10-0AB0",
        "6ES7531-7NF00-0AB0",
        "6ES7531-7QD00-0AB0",
        "6ES7522-1BL01-0AB0",
        "6ES7522-1BL10-0AA0",
        "6ES7522-5HH00-0AB0",
        "6ES7522-1BH01-0AB0",
        "6ES7522-1BH10-0AA0",
        "6ES7526-2BF00-0AB0",
        "6ES7522-1BF00-0AB0",
        "6ES7522-5HF00-0AB0",
        "6ES7522-5FH00-0AB0",
        "6ES7522-5EH00-0AB0",
        "6ES7522-5BF00-0AB0",
        "6ES7522-5FF00-0AB0",
        "6ES7523-1BL00-0AA0",
        "6ES7521-1BL00-0AB0",
        "6ES7521-7EH00-0AB0",
        "6ES7521-1BL10-0AA0",
        "6ES7521-1BH00-0AB0",
        "6ES7521-1BH10-0AA0",
        "6ES7521-1FH00-0AA0",
        "6ES7526-1BH00-0AB0",
        "6ES7521-1BH50-0AA0",
        "6ES7541-1AB01-0AB0",
        "6GK7542-1AX00-0XE0",
        "6GK7543-1AX00-0XE0",
        "6GK7543-1AX10-0XE0",
        "6GK7542-5DX00-0XE0",
        "6ES7540-1AB01-0AA0",
        "6GK7542-5FX00-0XE0",
        "6ES7540-1AD01-0AA0",
        "6ES7541-1AD01-0AB0",
        "6GK7543-1MX00-0XE0",
        "6EP1333-4BA00",
        "6EP1332-4BA00",
        "6ES7511-1AL03-0AB0",
        "6ES7511-1CK01-0AB0",
        "6ES7511-1FK02-0AB0",
        "6ES7511-1TK01-0AB0",
        "6ES7511-1UL03-0AB0",
        "6ES7512-1CK01-0AB0",
        "6ES7513-1AL02-0AB0",
        "6ES7513-1FL02-0AB0",
        "6ES7515-2AM01-0AB0",
        "6ES7515-2FM01-0AB0",
        "6ES7515-2TN03-0AB0",
        "6ES7515-2UM01-0AB0",
        "6ES7505-0KA00-0AB0",
        "6ES7505-0KA01-0AB0",
        "6ES7507-0RA00-0AB0",
        "6ES7505-0RA00-0AB0",
        "6ES7505-0RB00-0AB0",
        "6ES7550-1AA00-0AB0",
        "6ES7551-1AB01-0AB0",
        "6ES7553-1AA01-0AB0",
        "7MH4980-2AA01",
        "7MH4980-1AA01",
        "6ES7552-1AA00-0AB0",
        "6ES7516-3AN01-0AB0",
        "6ES7516-3FN01-0AB0",
        "6ES7516-3TN00-0AB0",
        "6ES7516-3UN00-0AB0",
        "6ES7517-3AP00-0AB0",
        "6ES7517-3FP00-0AB0",
        "6ES7517-3TP00-0AB0",
        "6ES7517-3UP00-0AB0",
        "6ES7518-4AP00-0AB0",
        "6ES7518-4AX00-1AC0",
        "6ES7518-4FP00-0AB0",
        "6ES7518-4FX00-1AC0",
        "6EP1334-1LB00",
        "6EP1336-3BA10",
        "6EP3334-8SB00-0AY0",
        "6EP3337-8SB00-0AY0",
        "6EP1333-3BA10",
        "6EP1334-3BA10",
        "6EP3333-8SB00-0AY0",
        "6EP1437-3BA10",
        "6EP3436-8SB00-0AY0",
        "6EP1334-3BA10-8AB0",
        "6EP3437-8SB00-0AY0",
        "6EP1333-3BA10-8AC0",
        "6EP1536-3AA00",
        "6EP1457-3BA00",
        "6EP3446-8SB10-0AY0",
        "6EP3446-8SB00-0AY0",
        "6EP3447-8SB00-0AY0",
        "6EP1961-2BA31",
        "6EP1961-2BA41",
        "6EP1961-2BA21",
        "6EP1961-2BA11",
        "6EP1961-2BA61",
        "6EP1961-2BA51",
        "6EP1332-2BA20",
        "6EP1334-2BA20",
        "6EP1333-2BA20",
        "6EP1336-2BA10",
        "6EP1437-2BA20",
        "6EP1436-2BA10",
        "6EP1434-2BA20",
        "6EP1433-2BA20",
        "6EP1323-2BA00",
        "6EP1322-2BA00"
    };

    /// <summary>
    /// Catalog ids that let an item through by Id alone, regardless of its Mlfb, so an item whose
    /// id is here passes even if its article number is forbidden. WorkingMlfbsAsList also treats
    /// these strings as device type ids: the first device type of an article found here becomes its
    /// first output column.
    /// </summary>
    private static HashSet<string> AllowedIds
    {
        get;
    } = new HashSet<string>
    {
        "S7_1500",
        "Controller",
        "IoSystems",
        "ET200_SP",
        "AdvancedController",
        "DistributedController",
        "ET200..Catalog.0",
        "IndustrialControls",
        "DalrilinPlantConfiguratorIec",
        "DalrilinPlantConfiguratorCpd",
        "PowerSupplies",
        "SITOPcompact",
        "LOGO!Power",
        "SITOPlite",
        "SITOP_PSU6200",
        "SITOP modular",
        "SITOPsmart",
        "SITOP_PSU8600",
        "SITOP_SpecialDesign",
        "DC-DC_Converters",
        "SitopSystem",
        "PowerSupply"
    };

    /// <summary>
    /// Article group names that WorkingMlfbsAsList accepts as the second column; an article with
    /// none of these groups is left out of the export. GetFilterItems does not use this set.
    /// </summary>
    private static HashSet<string> AllowedArticleGroups
    {
        get;
    } = new HashSet<string>
    {
        "AnalogInput",
        "AnalogOutput",
        "BaseUnit",
        "DigitalOutput",
        "DigitalInput",
        "Interfacemodule",
        "Cpu"
    };

    /// <summary>
    /// Builds the export text from AllowedMlfbs minus ForbiddenMlfbs, with one line per article
    /// that has both a device type in AllowedIds and an article group in AllowedArticleGroups;
    /// other articles are silently omitted, and the result is an empty string when none qualify. It
    /// runs whether or not the feature is enabled and calls the product service once or twice per
    /// article.
    /// </summary>
    public static string WorkingMlfbsAsList(IProductService productService)
    {
        // Except also removes duplicates; each remaining article is keyed by the first of its
        // device type ids, in the order the product service returns them, that appears in
        // AllowedIds, or by null when none does. Line order follows set enumeration, which HashSet
        // does not guarantee.
        var groups = AllowedMlfbs.Except(ForbiddenMlfbs)
            .GroupBy(mlfb => productService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.None).FirstOrDefault(deviceType => AllowedIds.Contains(deviceType)));

        StringBuilder csvString = new StringBuilder();

        foreach (var group in groups)
        {
            // The null group collects every article with no allowed device type and is skipped, so
            // those articles never appear in the output.
            if (group.Key != null)
            {
                // Within one device type, articles are keyed again by their first article group
                // name found in AllowedArticleGroups; null again marks articles with no such group
                // and drops them below.
                var innerGroups = group.GroupBy(mlfb => productService.GetArticleGroupNames(mlfb).FirstOrDefault(articleGroup => AllowedArticleGroups.Contains(articleGroup)));

                foreach (var innerGroup in innerGroups)
                {
                    if (innerGroup.Key != null)
                    {
                        foreach (var innerInnerGroup in innerGroup)
                        {
                            // Each line is deviceType;articleGroup;mlfb ending in the environment
                            // newline. For example, an article whose device types come back as X
                            // then ET200_SP and whose groups come back as Foo then DigitalInput
                            // gets the keys ET200_SP and DigitalInput, giving the line
                            // ET200_SP;DigitalInput followed by its article number.
                            csvString.AppendLine($"{@group.Key};{innerGroup.Key};{innerInnerGroup}");
                        }
                    }
                }
            }
        }

        return csvString.ToString();
    }

    /// <summary>
    /// The feature service is passed to the base class, whose FeatureService property
    /// GetFilterItems reads on every call.
    /// </summary>
    public TstEcadCompatibleArticlesFeatureCatalogFilter(IFeatureService featureService) : base(featureService)
    {
    }

    /// <summary>
    /// Only catalogList and the feature mode decide the result; slot, device, solution graph,
    /// parent item and product service come from the shared filter signature but are not read here.
    /// </summary>
    public override IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // Any mode other than EnabledMode, including DefaultMode, returns the incoming sequence as
        // it is, so the flag switches the whole filter off rather than loosening it.
        if (FeatureService.GetMode(TstEcadCompatibleArticlesFeature.Instance) !=
            TstEcadCompatibleArticlesFeature.EnabledMode)
        {
            return catalogList;
        }

        // Where is deferred, so the sets are consulted only when the caller enumerates the result,
        // once per item. An item passes if it is a filter or folder, which keeps the catalog
        // tree's structure, or if its Mlfb is allowed and not forbidden, or if its Id is in
        // AllowedIds. A null Mlfb or Id just fails its test, since HashSet accepts null lookups.
        return catalogList.Where(x => 
                (x.IsFilter || x.IsFolder) ||
                (AllowedMlfbs.Contains(x.Mlfb) && !ForbiddenMlfbs.Contains(x.Mlfb)) ||
                AllowedIds.Contains(x.Id)
                );
    }

}
