namespace Shared.Motor.DomainModel.Enums.AlienMotor
{
    public enum SignalType
    {
        UseOrderNumber,
        Temperature,
        Dq,
        Resolver,
        Htl,
        Ttl,
        SinCos,
        SinCos_NoCD,
        Endat2_1,
        Endat2_2_01,
        Endat2_2_02,
        Endat2_2_21,
        /// <summary>
        /// Value order differs from declaration order: this is 15, and Ssi restarts at 12
        /// (Ssi_SinCos is 14). A member appended at the end would get 15 and collide with this one.
        /// </summary>
        Endat2_2_22 = 15,
        Ssi = 12,
        Ssi_HtlTtl,
        Ssi_SinCos,

        // The name 180's motor endpoint gives the DRIVE-CLiQ single-cable signal.
        SingleCable = Dq
    }
}
