/*
 * Narrows a motor list to the items whose relevant efficiency class best matches a requested
 * class, decided separately for each group of items sharing power class and shaft height.
 * GetPowerClasses builds those groups, and GetAllWithExactEfficiencyClass filters a group to one
 * exact class. GetReducedMotorList tries the requested class first, then higher classes, then
 * lower ones, and keeps the first non-empty match per group. Items without specification data or
 * without a relevant efficiency class are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MagicFuzzyDimensioningSpecifications;

namespace Shared.Motor.DomainServices.AdoptMagicFuzzyDimensioningSpecifications;

public static class AdoptEfficiencyClass
{
    public static IEnumerable<IMagicFuzzyDimensioningSpecificationsData> GetReducedMotorList(
        IEnumerable<IMagicFuzzyDimensioningSpecificationsData> completeList,
        EfficiencyClass dimSpecEfficiencyClass)
    {
        var result = new List<IMagicFuzzyDimensioningSpecificationsData>();

        // A null input yields a new empty list rather than null.
        if (completeList is null)
        {
            return result;
        }

        // With no requested class, the input is returned unchanged, without grouping, so items
        // lacking specification data are kept here.
        if (dimSpecEfficiencyClass == EfficiencyClass.None)
        {
            return completeList;
        }

        foreach (var pair in GetPowerClasses(completeList, dimSpecEfficiencyClass))
        {
            List<IMagicFuzzyDimensioningSpecificationsData> items = pair.Value;
            // The requested class itself is tried first, so an exact match stops both searches
            // below.
            var listEfficiency_up = GetAllWithExactEfficiencyClass(items, dimSpecEfficiencyClass, dimSpecEfficiencyClass);

            var newEfficiencyClassUp = dimSpecEfficiencyClass;
            // Climbs one class at a time until some item matches or GetHigherEfficiencyClass
            // returns null.
            while (!listEfficiency_up.Any()
                   && newEfficiencyClassUp.GetHigherEfficiencyClass() is { } higherClass)
            {
                newEfficiencyClassUp = higherClass;
                listEfficiency_up = GetAllWithExactEfficiencyClass(items, newEfficiencyClassUp, dimSpecEfficiencyClass);
            }

            var newEfficiencyClassDown = dimSpecEfficiencyClass;
            // The downward search starts again from the requested class, not the last higher class
            // tried, and runs only when the upward search found nothing.
            var listEfficiency_down = listEfficiency_up;
            while (!listEfficiency_down.Any()
                   && newEfficiencyClassDown.GetLowerEfficiencyClass() is { } lowerClass)
            {
                newEfficiencyClassDown = lowerClass;
                listEfficiency_down = GetAllWithExactEfficiencyClass(items, newEfficiencyClassDown, dimSpecEfficiencyClass);
            }

            // A group with no match at any class adds nothing to the result.
            if (listEfficiency_down.Any())
            {
                result.AddRange(listEfficiency_down);
            }
        }

        return result;
    }

    /// <summary>
    /// Items are keyed by PowerClass and ShaftHeight, each formatted to six decimals, so two values
    /// that differ only beyond the sixth decimal land in one group.
    /// </summary>
    private static Dictionary<string, List<IMagicFuzzyDimensioningSpecificationsData>> GetPowerClasses(
        IEnumerable<IMagicFuzzyDimensioningSpecificationsData> completeList,
        EfficiencyClass dimSpecEfficiencyClass)
    {
        var classes = new
            Dictionary<string, List<IMagicFuzzyDimensioningSpecificationsData>>();

        foreach (IMagicFuzzyDimensioningSpecificationsData item in completeList)
        {
            MagicFuzzyDimensioningSpecificationData? data = item.GetFuzzyDimensioningSpecificationData(dimSpecEfficiencyClass);
            if (data is not null)
            {
                if (data.RelevantEfficiencyClass.HasValue)
                {
                    var dummyVariableBecauseVSDoesNotFormatDoubles = $"{data.PowerClass:N6}_{data.ShaftHeight:N6}";
                    if (!classes.TryGetValue(dummyVariableBecauseVSDoesNotFormatDoubles, out var list))
                    {
                        list = new List<IMagicFuzzyDimensioningSpecificationsData>();
                        classes[dummyVariableBecauseVSDoesNotFormatDoubles] = list;
                    }

                    list.Add(item);

                }
            }
        }
        
        return classes;
    }

    /// <summary>
    /// Returns a new list, which is empty for null input or when no item fits.
    /// </summary>
    public static IEnumerable<IMagicFuzzyDimensioningSpecificationsData> GetAllWithExactEfficiencyClass(
        IEnumerable<IMagicFuzzyDimensioningSpecificationsData>? allItems,
        EfficiencyClass efficiencyClass,
        EfficiencyClass dimSpecEfficiencyClass)
    {
        var result = new List<IMagicFuzzyDimensioningSpecificationsData>();
        if (allItems is null)
        {
            return result;
        }
        
        result.AddRange(allItems
            .Where(item => ItemFitsToEffiencyClass(item, efficiencyClass, dimSpecEfficiencyClass)));

        return result;
    }

    /// <summary>
    /// The item's data is looked up for the requested class, while its RelevantEfficiencyClass is
    /// compared with the candidate class.
    /// </summary>
    private static bool ItemFitsToEffiencyClass(IMagicFuzzyDimensioningSpecificationsData item, EfficiencyClass efficiencyClass, EfficiencyClass dimSpecEfficiencyClass)
    {
        var magicFuzzyDimensioningSpecificationData = item.GetFuzzyDimensioningSpecificationData(dimSpecEfficiencyClass);
        if (magicFuzzyDimensioningSpecificationData is null)
        {
            return false;
        }
        return magicFuzzyDimensioningSpecificationData.RelevantEfficiencyClass == efficiencyClass;
    }
}
