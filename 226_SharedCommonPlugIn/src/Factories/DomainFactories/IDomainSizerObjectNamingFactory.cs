/*
 * Contract supplying, from the domain, string mappings for sizer device types and sizer group
 * types.
 */
using Shared.Common.Infrastructure.Commons.Enums;

namespace Shared.Common.PlugIn.Factories.DomainFactories;

public interface IDomainSizerObjectNamingFactory
{
    Dictionary<SizerDeviceType, string> GetSizerDeviceTypeMappingFromDomain();

    Dictionary<SizerGroupType, string> GetSizerGroupTypeMappingFromDomain();
}
