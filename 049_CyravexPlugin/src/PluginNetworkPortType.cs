/*
 * Base for port types defined by plugins, which register themselves under their Guid when
 * constructed; by default they are compatible with no other port type but with every interface
 * type.
 */
using System;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public abstract class PluginNetworkPortType : NetworkPortType
    {
        protected PluginNetworkPortType()
        {
            // Registration reads PortTypeId through a virtual call before the subclass constructor
            // body has run, so the override must not depend on state that constructor sets.
            RegisterInstance(this);
        }

        public abstract Guid PortTypeId { get; }

        internal override string InternalId => PortTypeId.ToString();

        public virtual bool IsCompatibleWith(NetworkPortType other)
        {
            return false;
        }

        public virtual bool IsCompatibleWith(NetworkInterfaceType networkInterfaceType)
        {
            return true;
        }
    }
}
