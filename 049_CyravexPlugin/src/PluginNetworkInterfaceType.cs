using System;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Base class for the implementation in a plugin...
    /// </summary>
    [PublicAPI]
    public abstract class PluginNetworkInterfaceType : NetworkInterfaceType
    {
        /// <summary>
        /// Registers itself during base construction. NetworkTypeId-style overrides must therefore
        /// not depend on fields that the subclass constructor sets.
        /// </summary>
        protected PluginNetworkInterfaceType()
        {
            RegisterInstance(this);
        }

        public abstract Guid NetworkInterfaceTypeId { get; }

        /// <summary>
        /// Registration uses this Guid string as the Id. The Guid must be constant and unique for
        /// each type.
        /// </summary>
        internal override string InternalId => NetworkInterfaceTypeId.ToString();

        /// <summary>
        /// Tests whether the instance of NetworkInterfaceType is compatible with a given NetworkType
        /// </summary>
        public virtual bool IsCompatible(NetworkType networkType)
        {
            return base.IsCompatible(networkType);
        }

        /// <summary>
        /// Test whether the implementing instance of NetworkInterfaceType is compatible with another NetworkInterfaceType instance
        /// </summary>
        public virtual bool IsCompatibleWith(NetworkInterfaceType other)
        {
            // By default the type is never compatible with another interface type.
            return false;
        }
    }
}
