namespace Siemens.Dalrilin.CPD.Common
{
    using Cyravex.Shared.Units;

    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

    /// <summary>
    /// The device combination of a load feeder.
    /// </summary>
    public enum FeederDeviceConfigurationStates
    {
        /// <summary>
        /// Invalid state.
        /// </summary>
        None,

        /// <summary>
        /// Without limiter and contactor.
        /// </summary>
        WithoutLimiterAndContactor,

        /// <summary>
        /// With contactor without limiter.
        /// </summary>
        WithContactorWithoutLimiter,

        /// <summary>
        /// With limiter without contactor.
        /// </summary>
        WithLimiterWithoutContactor,

        /// <summary>
        /// Limiter and contactor combination.
        /// </summary>
        WithLimiterAndContactor,
    }
}
