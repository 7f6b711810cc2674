namespace Shared.Motor.DomainServices.OverloadCalculations
{
    /// <summary>Input for SimulateSinamicsModel1</summary>
    /// <param name="MotorMaxT">Max torque of the motor in Nm.</param>
    /// <param name="TimeConstant">Thermal constant in s.</param>
    /// <param name="EnvironmentOrCoolantTemp">EnvironmentTemp if airCooled or CoolantTemp if liquid-cooled in °C.</param>
    public record OverloadCalcInputSinamicsModel1(double? MotorMaxT, double? TimeConstant, double EnvironmentOrCoolantTemp)
    {
        /// <summary>
        /// EnvironmentOrCoolantTemp is not nullable, so it always has a value and is left out of
        /// this check.
        /// </summary>
        public bool HasAllValues()
        {
            return MotorMaxT.HasValue && TimeConstant.HasValue;
        }
    }
}
