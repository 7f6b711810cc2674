using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// UL feeder; it adds the construction type, a master-table element and a fuse.
    /// </summary>
    public interface IFeederUl : ICpdFeeder, INavigable
    {
        /// <summary>
        /// Construction type of the feeder -> basic, innovative or both
        /// </summary>
        [DeviceSelectionRelevant]
        UlConstructionType ConstructionType { get; set; }

        /// <summary>
        /// Gets the load which is associated with this feeder.
        /// </summary>
        IElectricalLoadUl AssociatedLoad { get; set; }

        /// <summary>
        /// Gets the cable inside the cabinet between the infeed (device) and the load itself.
        /// </summary>
        IUlCableProperties CableInside { get; }

        /// <summary>
        /// The row of the UL master table that is used for this feeder.
        /// </summary>
        IUlMasterTableElement MastertableElement { get; set; }

        /// <summary>
        /// The fuse chosen for the feeder.
        /// </summary>
        ICpdFuse Fuse { get; set; }
    }
}
