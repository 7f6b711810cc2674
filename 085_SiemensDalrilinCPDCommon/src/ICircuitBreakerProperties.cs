namespace Siemens.Dalrilin.CPD.Common
{
    using CPD.Common.LoadFeederConfig;

    using Cyravex.Shared.Units;


    /// <summary>
    /// Interface that defines circuit breaker properties.
    /// It is used to store device data as as key-value pairs in the CPD graph.
    /// </summary>
    public interface ICircuitBreakerProperties
    {
        /// <summary>
        /// Gets the feederdevice properties for this device.
        /// </summary>
        ICpdFeederDeviceProperties FeederDeviceProperties { get; }

        /// <summary>
        /// Gets the short circuit current (Iq) of a device.
        /// </summary>
        ValueWithUnit ShortCircuitCurrent { get; }

        /// <summary>
        /// Gets the nominal current of the device.
        /// </summary>
        ValueWithUnit NominalCurrent { get; }

        /// <summary>
        /// Gets the short circuit limiter device which belongs to this device.
        /// </summary>
        ICpdFeederDeviceProperties ShortCircuitLimiterDevice { get; }

        /// <summary>
        /// Gets the trip unit of the device.
        /// </summary>
        ValueWithUnit TripUnit { get; }

        /// <summary>
        /// The kind of protection device of the feeder (null when not known); the single-line diagram (092) picks the
        /// breaker symbol by it.
        /// </summary>
        ShortCircuitProtectionDeviceType? ShortCircuitProtectionType { get; }
    }
}
