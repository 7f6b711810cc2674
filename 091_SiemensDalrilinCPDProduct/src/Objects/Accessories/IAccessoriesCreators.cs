using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Shared;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    /// <summary>
    /// Interface representing a service to contain accessories creators.
    /// </summary>
    public interface IAccessoriesCreators
    {
        /// <summary>
        /// Creator for <see cref="AccessoriesConstants.AccessoryTypeIdAssemblySides"/> accessory type.
        /// </summary>
        IAccessoryCreator LinkModuleCreator { get; }

        /// <summary>
        /// Creator for <see cref="AccessoriesConstants.AccessoryTypeIdWiringKit"/> accessory type.
        /// </summary>
        IAccessoryCreator WiringKitCreator { get; }

        /// <summary>
        /// Creator for <see cref="AccessoriesConstants.AccessoryTypeIdStandaloneSupport"/> accessory type.
        /// </summary>
        IAccessoryCreator StandaloneSupportCreator { get; }

        /// <summary>
        /// Creator for <see cref="AccessoriesConstants.AccessoryTypeIdMountingKit"/> accessory type.
        /// </summary>
        IAccessoryCreator MountingKitCreator { get; }

        /// <summary>
        /// Creator for <see cref="AccessoriesConstants.AccessoryTypeIdTerminalBlock"/> accessory type.
        /// </summary>
        IAccessoryCreator TerminalBlockCreator { get; }

        /// <summary>
        /// Creator for <see cref="AccessoriesConstants.AccessoryTypeIdBusBarAdapter"/> accessory type.
        /// </summary>
        IAccessoryCreator BusBarAdapterCreator { get; }

        /// <summary>
        /// Creator for fuse holders. It is also part of All.
        /// </summary>
        IFuseHolderCreator FuseHolderCreator { get; }

        /// <summary>
        /// Enumerates all accessories creators.
        /// </summary>
        IEnumerable<IAccessoryCreator> All { get; }
    }
}
