using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    /// <summary>
    /// Caches the substitute list from the Substitutes schema, keeping only entries where neither
    /// OriginalMlfb nor SubstituteMlfb is among the ignored ids.
    /// </summary>
    internal class SubstitutesCache : XmlDatabaseServiceCache<IList<SubstitutesSubstitute>>
    {
        public SubstitutesCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string?> ignoredIds) : base(xmlResourceService, ignoredIds)
        {
            // nothing
        }

        protected override IList<SubstitutesSubstitute> GetContent()

        {
            var substitutes = LoadXmlSchemaFile<Substitutes>("Substitutes");
            // An entry is dropped when either side is ignored, so no kept substitute mentions an
            // ignored id.
            var list = substitutes.Substitute.Where(substitute => !IgnoredIds.Contains(substitute.OriginalMlfb) && !IgnoredIds.Contains(substitute.SubstituteMlfb)).ToList();
            return list;
        }
    }
}
