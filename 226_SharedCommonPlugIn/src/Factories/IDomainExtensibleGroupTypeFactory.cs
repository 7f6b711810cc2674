/*
 * Contract returning a dictionary from sizer group type to extensible group type, built from the
 * domain.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Enums;

namespace Shared.Common.PlugIn.Factories;

public interface IDomainExtensibleGroupTypeFactory
{
    Dictionary<SizerGroupType, ExtensibleGroupType> GetExtensibleGroupTypesFromDomain();
}
