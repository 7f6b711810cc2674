namespace Shared.Cable.DomainModel
{
    /// <summary>
    ///     Dont change this order or names
    /// </summary>
    public enum SignalConnectionType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 matches no member; the members after it count upward from 2.
        /// </summary>
        UNKNOWN = 1,

        SIG_INT_M12HTL,

        SIG_INT_M12SSI,

        SIG_INT_M12HTL_M12SSI,

        SIG_INT_TERMINALS,

        SIG_INT_SUBD,

        SIG_INT_TERMINALS_SUBD,

        SIG_SMC10,

        SIG_SMC20,

        SIG_SMC30_TERMINALS,

        SIG_SMC30_SUBD,

        SIG_SMC30_TERMINALS_SUBD,

        SIG_SMC40,

        SIG_SME20,

        SIG_SME25,

        SIG_SME120,

        SIG_SME125,

        SIG_BRAKE,

        SIG_TEMPERATURE,

        SIG_TEMPERATURE_TM120,

        SIG_DQ,

        SIG_TEMPERATURE_SME120,

        SIG_TEMPERATURE_SME125,

        /// <summary>
        /// Later members are only ever added at the end so that existing numeric values keep their
        /// meaning, as the note above requires.
        /// </summary>
        SIG_INT_SMC10,

        SIG_INT_SMC20,

        SIG_INT_SMC30_TERMINALS,

        SIG_INT_SMC30_SUBD,

        SIG_INT_SMC30_TERMINALS_SUBD,

        // A DRIVE-CLiQ connection on the split X500 cabinet ports (106's CableEndpointAdapter).
        DRIVE_CLIQ,

        // A torque sensor measured as a direct measuring system: an analogue connection whose DQ
        // commands act on the analogue part (109's cable screens).
        SIG_TORQUE_SENSOR,

        // Name of the Create-My-Config export (158's CmcExport); the database holds none.
        SMH10
    }
}
