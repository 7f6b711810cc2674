namespace Shared.Motor.DomainServices.OverloadCalculations
{
    /// <summary>Input for SimulateIdtK4</summary>
    /// <param name="IMaxMotor"> I max of the motor in A.</param>
    /// <param name="HeatingFactor">IdtK4PH.</param>
    /// <param name="CoolingFactor">IdtK4PC.</param>
    public record OverloadCalcInputIdtK4(double? IMaxMotor, double? HeatingFactor, double? CoolingFactor)
    {
        /// <summary>
        /// True only when all three ratings are set; zero still counts as present, since only null
        /// is checked.
        /// </summary>
        public bool HasAllValues()
        {
            return IMaxMotor.HasValue && HeatingFactor.HasValue && CoolingFactor.HasValue;
        }
    }
}
