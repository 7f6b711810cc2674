/*
 * Contract exposing one extensible group type through GetGroupType.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Providers.Abstractions;

public interface IExtensibleGroupTypeProvider
{
    ExtensibleGroupType GetGroupType();
}
