/*
 * Computes, once per Edition key, the sets of hidden device types and hidden Mlfbs and keeps them
 * in two concurrent dictionaries, so later calls for the same edition return the stored set. Each
 * loader takes explicitly hidden entries and, when the edition's default-hidden flag is set, also
 * the entries that carry no flag.
 */
using System.Collections.Concurrent;

using Cyravex.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;

namespace Cyravex.SelectionTool.Platform;

public class EditionsCache : IEditionsCache
{
    public ISet<string> HiddenDeviceTypesFor(Edition edition)
    {
        return _hiddenDeviceTypes.GetOrAdd(edition, LoadHiddenDeviceTypes);
    }

    public ISet<string> HiddenMlfbsFor(Edition edition, IProductService productService)
    {
        // This uses the GetOrAdd overload that passes productService to the loader, so the stored
        // set reflects whichever product service was passed on the first call for that edition.
        return _hiddenMlfbs.GetOrAdd(edition, LoadHiddenMlfbs, productService);
    }

    private readonly ConcurrentDictionary<Edition, HashSet<string>> _hiddenMlfbs = new ConcurrentDictionary<Edition, HashSet<string>>();
    private readonly ConcurrentDictionary<Edition, HashSet<string>> _hiddenDeviceTypes = new ConcurrentDictionary<Edition, HashSet<string>>();

    private static HashSet<string> LoadHiddenDeviceTypes(Edition edition)
    {
        var hidden = new HashSet<string>();
        var hiddenEditionObjects = edition.DeviceTypes.Where(deviceType =>
                                                                 deviceType.IsHidden.HasValue &&
                                                                 deviceType.IsHidden.Value);
        foreach (var hiddenEditionObject in hiddenEditionObjects)
        {
            hidden.Add(hiddenEditionObject.Object);
        }

        // Entries with no flag count as hidden only when the edition hides by default. For
        // example, with A=true, B=false and C=null, the result is {A, C} when the default flag is
        // set and {A} when it is not.
        if (edition.IsDeviceTypeHiddenDefault)
        {
            var defaultHiddenEditionObjects = edition.DeviceTypes.Where(deviceType =>
                                                                            (!deviceType.IsHidden.HasValue));
            foreach (var defaultHiddenEditionObject in defaultHiddenEditionObjects)
            {
                hidden.Add(defaultHiddenEditionObject.Object);
            }
        }

        // The set stays in the cache for the dictionary's lifetime, so spare capacity is released
        // once it is complete.
        hidden.TrimExcess();

        return hidden;
    }

    private static HashSet<string> LoadHiddenMlfbs(Edition edition, IProductService productService)
    {
        var hidden = new HashSet<string>();
        var hiddenEditionObjects = edition.Mlfbs.
            Where(mlfb => mlfb.IsHidden.HasValue);
        foreach (var hiddenEditionObject in hiddenEditionObjects)
        {
            if (hiddenEditionObject.IsHidden.HasValue && hiddenEditionObject.IsHidden.Value)
            {
                hidden.Add(hiddenEditionObject.Object);
            }
            else
            {
                // An Mlfb flagged as visible is still hidden when filtered lookup maps it to no
                // device type, for example because all its device types are hidden.
                var deviceTypeIds = productService.GetDeviceTypeIdsForArticle(hiddenEditionObject.Object,
                                                                              EditionsFilterMode.Use);
                if (!deviceTypeIds.Any())
                {
                    hidden.Add(hiddenEditionObject.Object);
                }
            }
        }

        if (edition.IsMlfbHiddenDefault)
        {
            var defaultHiddenEditionObjects = edition.Mlfbs.
                Where(mlfb => (!mlfb.IsHidden.HasValue));
            foreach (var defaultHiddenEditionObject in defaultHiddenEditionObjects)
            {
                hidden.Add(defaultHiddenEditionObject.Object);
            }
        }

        hidden.TrimExcess();

        return hidden;
    }
}
