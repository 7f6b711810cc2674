/*
 * Merges option lists by option name and builds new options through PossibleOptionBuilder.
 * GetSelections refreshes a second list with the selection state held in a first list.
 * GetExtendedListByName enriches base options with data from extended options of the same name.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Comparers;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.DomainServices;

public static class PossibleOptionExtensions
{
    public static IEnumerable<PossibleOption> GetSelections(
      this IEnumerable<PossibleOption> first,
      IEnumerable<PossibleOption> second)
    {
        if (first == null)
            throw new ArgumentNullException(nameof(first));
        if (second == null)
            throw new ArgumentNullException(nameof(second));
        PossibleOptionNameEqualityComparer equalityComparer = new PossibleOptionNameEqualityComparer();
        // Intersect yields the first sequence's elements, once each per the name comparer, so the
        // first list's selection data is what gets carried forward.
        List<PossibleOption> intersection = first.Intersect<PossibleOption>(second, (IEqualityComparer<PossibleOption>)equalityComparer).ToList<PossibleOption>();
        if (!intersection.Any<PossibleOption>())
            return second;
        for (int index = 0; index < intersection.Count; ++index)
        {
            PossibleOption serviceResultOption = second.First<PossibleOption>((Func<PossibleOption, bool>)(option => option.Name == intersection[index].Name));
            double? minRange1 = serviceResultOption.MinRange;
            double? minRange2 = intersection[index].MinRange;
            // The expression is 0 only when both min ranges are null or both hold the same value.
            // The max ranges then get the same test, reusing the two locals.
            if ((minRange1.GetValueOrDefault() == minRange2.GetValueOrDefault() ? (minRange1.HasValue != minRange2.HasValue ? 1 : 0) : 1) == 0)
            {
                minRange2 = serviceResultOption.MaxRange;
                minRange1 = intersection[index].MaxRange;
                if ((minRange2.GetValueOrDefault() == minRange1.GetValueOrDefault() ? (minRange2.HasValue != minRange1.HasValue ? 1 : 0) : 1) == 0 && serviceResultOption.SeriesIds.SequenceEqual<int>((IEnumerable<int>)intersection[index].SeriesIds) && serviceResultOption.Certificates == intersection[index].Certificates)
                    continue;
            }
            // Otherwise series ids, range and certificates come from the second list, while check
            // state, product order, supply system and manufacturer stay from the first.
            intersection[index] = new PossibleOptionBuilder().WithName(intersection[index].Name).WithSeriesIds(serviceResultOption.SeriesIds).WithRange(serviceResultOption.MinRange, serviceResultOption.MaxRange).WithCertificates(serviceResultOption.Certificates).WithCheck(intersection[index].IsChecked).WithProductOrder(intersection[index].ProductOrder).WithStandardSupplySystem(intersection[index].StandardSupplySystem).WithManufacturer(intersection[index].IsSiemens, intersection[index].ManufacturerName).Build();
        }
        IEnumerable<PossibleOption> second1 = second.Except<PossibleOption>(first, (IEqualityComparer<PossibleOption>)equalityComparer);
        // The result holds the second list's unmatched options followed by the merged shared ones;
        // options found only in the first list are dropped. Example: first {A, B} and second {B,
        // C} give {C, B}, with B checked as in the first.
        List<PossibleOption> list = new List<PossibleOption>(second.Count<PossibleOption>());
        list.AddRange(second1);
        list.AddRange((IEnumerable<PossibleOption>)intersection);
        return (IEnumerable<PossibleOption>)list;
    }

    public static IEnumerable<PossibleOption> GetExtendedListByName(
      this IEnumerable<PossibleOption> extendedOptions,
      IEnumerable<PossibleOptionBase> baseOption)
    {
        if (extendedOptions == null)
            throw new ArgumentNullException(nameof(extendedOptions));
        if (baseOption == null)
            throw new ArgumentNullException(nameof(baseOption));
        List<PossibleOption> extendedListByName = new List<PossibleOption>();
        foreach (PossibleOptionBase serviceResultOption in baseOption)
        {
            // Only the first extended option with a matching name is used. Base options without a
            // match are left out, and the output follows the base order.
            PossibleOption possibleOption = extendedOptions.FirstOrDefault<PossibleOption>((Func<PossibleOption, bool>)(option => option.Name == serviceResultOption.Name));
            if (possibleOption != null)
            {
                PossibleOption possibleOption1 = new PossibleOptionBuilder().WithName(serviceResultOption.Name).WithSeriesIds(serviceResultOption.SeriesIds).WithRange(possibleOption.MinRange, possibleOption.MaxRange).WithCertificates(possibleOption.Certificates).WithStandardSupplySystem(possibleOption.StandardSupplySystem).WithProductOrder(possibleOption.ProductOrder).WithCheck(serviceResultOption.IsChecked).WithManufacturer(possibleOption.IsSiemens, possibleOption.ManufacturerName).Build();
                extendedListByName.Add(possibleOption1);
            }
        }
        return (IEnumerable<PossibleOption>)extendedListByName;
    }
}
