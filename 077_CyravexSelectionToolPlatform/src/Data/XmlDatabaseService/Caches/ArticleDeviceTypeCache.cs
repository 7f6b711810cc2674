// Missing from the first commit: caches ArticlesDeviceTypes.xml as the set of articles (order numbers) of each device type, without the ignored articles.
using System.Collections.Generic;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

/// <summary>
/// Its content maps each device type to the set of its Mlfb values.
/// </summary>
internal class ArticleDeviceTypeCache : XmlDatabaseServiceCache<Dictionary<string, ISet<string>>>
{
    public ArticleDeviceTypeCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
        : base(xmlResourceService, ignoredIds)
    {
    }

    /// <summary>
    /// Rows are filtered by their Mlfb through FilterByIgnoredIds and then grouped by DeviceType;
    /// the HashSet drops repeats, so rows (A, T1), (B, T1), (A, T1) give T1 with {A, B}.
    /// </summary>
    protected override Dictionary<string, ISet<string>> GetContent()
    {
        var cache = new Dictionary<string, ISet<string>>();
        foreach (var item in FilterByIgnoredIds(LoadXmlSchemaFile<ArticlesDeviceTypes>(XmlSchemas.ArticlesDeviceTypes).ArticlesDeviceType, item => item.Mlfb))
        {
            var deviceType = GetInterned(item.DeviceType);
            // Keys use the dictionary's default string comparer, which is ordinal and
            // case-sensitive, so "T1" and "t1" are separate types.
            if (!cache.TryGetValue(deviceType, out var mlfbs))
            {
                mlfbs = new HashSet<string>();
                cache.Add(deviceType, mlfbs);
            }

            mlfbs.Add(GetInterned(item.Mlfb));
        }

        return cache;
    }
}
