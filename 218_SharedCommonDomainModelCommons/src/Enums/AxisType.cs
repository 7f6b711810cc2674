namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Axis type
    /// </summary>
    public enum AxisType
    {
        /// <summary>
        /// The values are gaps taken from an external definition, so they must stay as they are.
        /// </summary>
        PlcS71500SpeedAxis = 0,
        PlcS71500PositionAxis = 1,
        PlcS71500SynchronousAxis = 2,
        NcInterpolationAxis = 13,
        ExternalPlcAuxiliaryAxis = 14,
        NcInterpolationSpindle = 15,
        NcPositionAxis = 17,
        NcAuxiliarySpindle = 18,
        DriveControlledAxis = 19,

        // Axis types of older projects on a SINUMERIK ONE network: 125's migration from 2023_11 turns DriveCLiQ into PowerNetwork.
        DriveCLiQ = 20,
        PowerNetwork = 21,
    }
}
