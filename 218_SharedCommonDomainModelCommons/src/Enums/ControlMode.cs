namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Motor control mode. The values are explicit and may be stored, so they must not be
    /// renumbered.
    /// </summary>
    public enum ControlMode
    {
        Servo = 0,        // slvc
        Vector = 1,       // vc
        V_f = 2,          // vf  
        Vector_FW64 = 3,  // vc firmware 64
        None = 4,
        V_f_linear_Advanced = 5,
        V_f_parabolic = 6,
        V_f_programmable = 7,
        IPos = 8,         // positioning axis (208 AxisFrequencyLimitValidation checks it like Servo)
    }
}
