namespace Shared.Motor.DomainModel.GearedMotor.Hydra
{
    /// <summary>
    /// Values are explicit, and Ventilated is 0, so an unset value reads as Ventilated.
    /// </summary>
    public enum HydraMotorVentilation
    {
        /// <summary>
        /// Motor with ventilation. DMH-A only
        /// </summary>
        Ventilated = 0,

        /// <summary>
        /// Motor with other cooling (i.e. motor with cooling fins). DMH-B only
        /// </summary>
        OtherCooling = 1
    }
}
