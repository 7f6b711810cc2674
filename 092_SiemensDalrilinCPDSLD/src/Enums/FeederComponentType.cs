namespace Siemens.Dalrilin.CPD.SLD.Enums
{
    /// <summary>
    /// Feeder component type.
    /// </summary>
    public enum FeederComponentType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Infeed line.
        /// </summary>
        InfeedLine,

        /// <summary>
        /// Short circuit protection.
        /// </summary>
        ShortCircuitProtection,

        /// <summary>
        /// Starter.
        /// </summary>
        Starter,

        /// <summary>
        /// Overload relay.
        /// </summary>
        OverloadRelay,

        /// <summary>
        /// Cable length indicator.
        /// </summary>
        CableLengthIndicator
    }
}
