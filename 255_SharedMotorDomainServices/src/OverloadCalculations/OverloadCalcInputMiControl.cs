namespace Shared.Motor.DomainServices.OverloadCalculations
{
    /// <summary>Input for SimulateMiControl</summary>
    /// <param name="IMaxMotor"> I max of the motor in A.</param>
    /// <param name="MaxCurrentTimeConstant">Min, max or optional thermal constant of current in s.</param>
    public record OverloadCalcInputMiControl(double? IMaxMotor, double? MaxCurrentTimeConstant)
    {
        /// <summary>
        /// Both values must be non-null; a zero or negative time constant still passes.
        /// </summary>
        public bool HasAllValues()
        {
            return IMaxMotor.HasValue && MaxCurrentTimeConstant.HasValue;
        }
    }
}
