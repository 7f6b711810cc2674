/*
 * Base for network types defined by plugins. Each instance registers itself in the NetworkType
 * registry, keyed by its Guid string, when it is constructed, and by default it is compatible with
 * no other network type.
 */
using System;

namespace Cyravex.Plugin;

[PublicAPI]
public abstract class PluginNetworkType : NetworkType
{
    protected PluginNetworkType(NetworkAddressType addressType) : base(addressType)
    {
        RegisterInstance(this);
    }

    public abstract Guid NetworkTypeId { get; }

    internal override string InternalId => NetworkTypeId.ToString();

    public virtual bool IsCompatibleWith(NetworkType other)
    {
        return false;
    }
}
