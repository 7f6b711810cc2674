/*
 * Extends IPluginExtensibleGroupTypeProvider: a group type id string maps to a sizer group type or
 * an extensible group type, and a sizer group type maps to an extensible group type.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Enums;

namespace Shared.Common.PlugIn.TSTServices
{
    public interface ISizerExtensibleGroupTypeProvider : IPluginExtensibleGroupTypeProvider
    {
        SizerGroupType GetSizerGroupType(string groupTypeId);

        ExtensibleGroupType GetExtensibleGroupType(string groupTypeId);

        ExtensibleGroupType GetExtensibleGroupType(SizerGroupType sizerGroupType);
    }
}
