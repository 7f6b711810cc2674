/*
 * Plugin network type with interface-specific addressing, identified by a fixed GUID returned as
 * NetworkTypeId.
 */
using Cyravex.Plugin;
using System;

namespace Desktop.Common.Infrastructure.Commons;

public class ControlUnitNetworkType : PluginNetworkType
{
    public ControlUnitNetworkType()
        : base(NetworkAddressType.InterfaceSpecific)
    {
    }

    public override Guid NetworkTypeId => Guid.Parse("A72EFB7B-A85A-4DDD-A26F-5328CB4FB399");
}
