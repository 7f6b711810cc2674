/*
 * Provider base for sizer groups: printable sources are extensible groups whose Type is a sizer
 * group with the provider's TypeId, instead of devices.
 */
using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types;

using System.Collections.Generic;
using System.Linq;
namespace Desktop.Common.Infrastructure.PrintingModule
{
    public abstract class GroupReportProviderBase : ReportProviderBase
    {
        public override IEnumerable<IReadOnlyAccessor> GetPrintables(IEnumerable<IReadOnlyAccessor> sources)
        {
            return sources.OfType<IReadOnlyExtensibleGroup>().Where(d => d.Type is ISizerGroup sizerGroup && sizerGroup.TypeId == TypeId);
        }
    }
}
