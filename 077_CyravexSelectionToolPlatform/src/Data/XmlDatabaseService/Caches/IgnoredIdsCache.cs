/*
 * Computes the set of Mlfb values to treat as ignored, from the "ArticleAvailabilities" XML
 * resource. Items with BasedOnMlfbMissing equal to "True" are always included. Unless
 * MinMileStoneFilterFeature is in its enabled mode, items whose MileStone equals
 * NotForLiveMileStone are added as well. The result is held in a static field shared across
 * instances under a static lock.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Shared.FeatureFlag;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class IgnoredIdsCache : XmlDatabaseServiceCache<HashSet<string>>
{
    /// <summary>
    /// Compared as text with each item's MileStone, so only an exact string match counts.
    /// </summary>
    private const string NotForLiveMileStone = "250";
    private static readonly object SyncRoot = new();
    private static HashSet<string> _staticCache;
    private readonly IFeatureService _featureService;
    private readonly bool _ignoreInternalCache;

    public IgnoredIdsCache(IXmlResourceService xmlResourceService, IFeatureService featureService, bool ignoreInternalCache = false)
        : base(xmlResourceService)
    {
        _featureService = featureService;
        _ignoreInternalCache = ignoreInternalCache;
    }

    public override void Clear()
    {
        _staticCache = null;
        base.Clear();
    }

    protected override HashSet<string> GetContent()
    {
        lock (SyncRoot)
        {
            // ignoreInternalCache makes this instance skip the shared result, but the rebuilt set
            // still replaces _staticCache for every instance.
            if (!_ignoreInternalCache && _staticCache != null)
            {
                return _staticCache;
            }

            var availabilityData = LoadXmlSchemaFile<ArticleAvailabilities>("ArticleAvailabilities");
            // bool.TrueString is "True" and == compares ordinally, so a value of "true" is not
            // matched.
            var ignoredIds = availabilityData.ArticleAvailability.Where(item => item.BasedOnMlfbMissing == bool.TrueString).Select(item => item.Mlfb).ToHashSet();
            _staticCache = ignoredIds;

            // When the feature is in its enabled mode, only the missing-Mlfb set is returned.
            if (_featureService.GetMode(Platform.FeatureFlags.Feature.MinMileStoneFilterFeature.Instance) ==
                Platform.FeatureFlags.Feature.MinMileStoneFilterFeature.EnabledMode)
            {
                return _staticCache;
            }

            // Example: item P with BasedOnMlfbMissing "True" and item Q with a matching MileStone
            // give {P} when the feature is enabled and {P, Q} otherwise.
            var filteredItems = availabilityData.ArticleAvailability.Where(item => item.MileStone == NotForLiveMileStone).Select(item => item.Mlfb).ToHashSet();
            filteredItems.UnionWith(ignoredIds);
            _staticCache = filteredItems;

            return _staticCache;
        }
    }
}
