using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder2;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// IEC feeder, which links its associated load with the cable inside the cabinet.
    /// </summary>
    public interface IFeederIec : ICpdFeeder, INavigable
    {
        /// <summary>
        /// Gets the load which is associated with this feeder.
        /// </summary>
        IElectricalLoadIec AssociatedLoad { get; set; }

        /// <summary>
        /// Gets the cable inside the cabinet between the infeed (device) and the load itself.
        /// </summary>
        IIecCableProperties CableInside { get; }

        /// <summary>
        /// Gets the configuration of the overload class for the cable inside the cabinet.
        /// </summary>
        [DeviceSelectionRelevant]
        CpdOverloadClass OverloadClass { get; set; }

        /// <summary>
        /// Extra feeder information that is stored alongside the feeder.
        /// </summary>
        ICpdAdditionalFeederInfo AdditionalInfo { get; set; }

        /// <summary>
        /// Tells whether the warning for a user-defined rated current has to be shown.
        /// </summary>
        bool ShowUserDefinedRatedCurrentWarnMsg();

        /// <summary>
        /// Set when the feeder's extra hardware (the short circuit protection) is not configured by the designer.
        /// </summary>
        bool AdditionalHardwareCannotBeConfigured { get; set; }
    }
}
