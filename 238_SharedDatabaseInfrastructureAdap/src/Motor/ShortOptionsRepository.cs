using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Database.Infrastructure.DbContext;

namespace Shared.Database.Infrastructure.Adapters.Motor;

/// <summary>
/// Holds lazily loaded, per-instance caches of adapter and gearbox short options; the lazy loads
/// use no locking.
/// </summary>
public class ShortOptionsRepository
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

    private HashSet<string>? _adapterOptions;
    internal Dictionary<string, HashSet<string>>? _gearboxOptionsByOrderNumberPrefix;

    public ShortOptionsRepository(IDbContextProvider<SizerContext> dbContextProvider)
    {
        _dbContextProvider = dbContextProvider;
    }

    public HashSet<string> GetAdapterOptions()
    {
        // The set is built once per repository instance and returned by reference; later database
        // changes are not seen and callers share the same instance.
        if (_adapterOptions is not null)
        {
            return _adapterOptions;
        }

        using var context = _dbContextProvider.GetDbContext();

        var allAdapterShortOptions = context.GearboxAdapters.AsNoTracking()
            .Select(adapter => adapter.General.ShortOptions)
            .Distinct()
            .ToList();

        // Rows are reduced with Distinct before splitting, so duplicate option strings are split
        // only once; UnionWith also drops repeated codes across rows.
        _adapterOptions = new HashSet<string>();

        // split them
        foreach (var gb in allAdapterShortOptions)
        {
            var options = OrderNumberOperations.SplitShortOptions(gb);
            _adapterOptions.UnionWith(options);
        }

        return _adapterOptions;
    }

    /// <summary>
    /// Filters the base type options to return only available short options for adapters.
    /// </summary>
    public string FilterAdapterBaseTypeOptionsFrom(IEnumerable<string> options)
    {
        var possibleAdapterOptions = GetAdapterOptions();

        // Order and duplicates of the requested options are kept; only codes absent from the known
        // adapter options are dropped.
        var adapterOptions = options.Where(option => possibleAdapterOptions.Contains(option)).ToList();

        return OrderNumberOperations.GetShortOptionsAsString(adapterOptions, ' ');
    }

    /// <summary>
    /// Gets a <see cref="HashSet{T}"/> containing the possible gearbox options for this adapter and gearbox nos.
    /// AdapterNo, GearboxNo are 17 letter OrderNumbers. But the Database have a mask for both of them.
    /// It looks like this:
    ///  - "1FK2.....AG" for adapters
    ///  - "1FK2...11115.6AB21-0B-4" for gearboxes
    ///
    /// One FK2 Gearbox can work with many different adapters,
    /// one Adapter can work with many different Gearboxes in our database.
    ///
    /// Even if these OrderNumber masks are correct in the database,
    /// we do not have the GearboxNumbers that can be compatible for every version of a AdapterNumber in the DATABASE,
    /// but we have to give the user feedback about the available gearbox options.
    ///
    /// We don't know which variants are compatible with the current GearboxOrderNumber. (e.g. 1FK2.....KC is the same Adapter as 1FK2.....KB)
    ///
    /// That's why we implemented this "combination" three step method that gives back the "all" best HashSet of ShortOptions.
    /// 1. We look for adapters that are excactly the same as the first 4 characters
    /// 2. We look for adapters that are the same as the first 3 characters and the "." at the end
    /// 3. We look for adapters that are the same as the first 2 characters and the ".." at the end
    /// If one of these steps gives us a result, we return it. Otherwise, we continue with the next step.
    /// </summary>
    public HashSet<string> GetGearboxOptions(string orderNo)
    {
        // If the OrderNo is too short, we return an empty HashSet. The type is always 17 letters long.
        if (orderNo.Length < 4)
        {
            return new HashSet<string>();
        }

        // Fill the dictionary with the gearbox options from the database if this is not done yet.
        if (_gearboxOptionsByOrderNumberPrefix is null)
        {
            FillGearboxOptionsFromDb();
        }

        // If no gearbox options could be loaded, there are no options to offer.
        if (_gearboxOptionsByOrderNumberPrefix is null)
        {
            return new HashSet<string>();
        }

        // Now we look for gearboxOptions for our orderNo.

        // 1. The exact match
        var orderNumberSubstring = orderNo.Substring(0, 4);
        if (string.IsNullOrEmpty(orderNumberSubstring))
        {
            return new HashSet<string>();
        }

        // The returned set is the cached instance itself, so any caller that modifies it changes
        // the options seen by every later lookup.
        if (_gearboxOptionsByOrderNumberPrefix.TryGetValue(orderNumberSubstring, out var gearboxOptions))
        {
            return gearboxOptions; // Found gearbox options for the first 4 characters
        }

        // 2. One out-of-the-box
        var orderNumberSubstring2 = orderNo.Substring(0, 3) + ".";
        if (string.IsNullOrEmpty(orderNumberSubstring2))
        {
            return new HashSet<string>();
        }

        if (_gearboxOptionsByOrderNumberPrefix.TryGetValue(orderNumberSubstring2, out var maybeGearboxOptions))
        {
            return maybeGearboxOptions; // Found gearbox options for the first 3 characters and a dot
        }

        // 3. Second out-of-the-box
        var orderNumberSubstring3 = orderNo.Substring(0, 2) + "..";
        if (string.IsNullOrEmpty(orderNumberSubstring3))
        {
            return new HashSet<string>();
        }

        if (_gearboxOptionsByOrderNumberPrefix.TryGetValue(orderNumberSubstring3, out var maybeGearboxOptions2))
        {
            return maybeGearboxOptions2; // Found gearbox options for the first 2 characters and two dots
        }

        // 4. This is the special case for "1FK2" or "1FT2" adapters that want every option.

        var orderNumberSubstring4 = orderNo.Substring(0, 4);

        if ("1FK2" == orderNumberSubstring4 || "1FT2" == orderNumberSubstring4)
        {
            // Reached only when the exact, one-dot and two-dot keys all miss; the "...." key holds
            // options of gearboxes whose order number starts with four dots.
            if (_gearboxOptionsByOrderNumberPrefix.TryGetValue("....", out var gearboxOptions2))
            {
                return gearboxOptions2;
            }
        }

        return new HashSet<string>();
    }

    private void FillGearboxOptionsFromDb()
    {
        using var context = _dbContextProvider.GetDbContext();

        // Options are keyed by the first four characters of each gearbox order number, so a mask
        // such as "1FK2...11115.6AB21-0B-4" lands under "1FK2" and a mask starting with dots lands
        // under a key holding those dots. The wildcard lookups in GetGearboxOptions depend on this
        // key length staying at four.
        _gearboxOptionsByOrderNumberPrefix = context.Gearboxes.AsNoTracking()
            .GroupBy(gb => gb.General.OrderNumber.Substring(0, 4))
            .ToDictionary(group => group.Key, group =>
            {
                var gearboxOptions = new HashSet<string>();
                // Identical option strings within one prefix group are split only once before
                // merging.
                foreach (var shortOption in group.Select(gb => gb.General.ShortOptions).Distinct())
                {
                    gearboxOptions.UnionWith(OrderNumberOperations.SplitShortOptions(shortOption));
                }

                return gearboxOptions;
            });
    }

    /// <summary>
    /// Filters the gearbox options to return only available short options for gearboxes.
    /// </summary>
    public string FilterGearboxBaseTypeOptionsFrom(IEnumerable<string> gearboxOptions, string gearboxOrderNo)
    {
        var possibleGearboxOptions = GetGearboxOptions(gearboxOrderNo);

        // Options unknown for this order number's prefix are dropped; with no match at all, every
        // option is removed.
        var gbOptions = gearboxOptions.Where(option => possibleGearboxOptions.Contains(option)).ToList();

        return OrderNumberOperations.GetShortOptionsAsString(gbOptions, ' ');
    }
}
