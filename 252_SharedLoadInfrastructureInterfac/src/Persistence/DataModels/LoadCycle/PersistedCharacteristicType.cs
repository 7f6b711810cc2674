namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle
{
    /// <summary>
    /// Stored in persisted data, so member order and names must stay stable for saved files to
    /// load.
    /// </summary>
    public enum PersistedCharacteristicType
    {
        /// <summary>
        /// Linear speed dependency of torque
        /// </summary>
        LinearTorque,

        /// <summary>
        /// Speed squared dependency of torque
        /// </summary>
        SquareTorque,

        /// <summary>
        /// Constant torque at any speed
        /// </summary>
        ConstantTorque,

        /// <summary>
        /// Constant power
        /// </summary>
        ConstantPower,

        /// <summary>
        /// No characteristic curve; only the given load points are used.
        /// </summary>
        OnlyLoadPoints
    }
}
