namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// Electrical braking data.
    /// </summary>
    /// <param name="brakingLoad">Braking load in Newton metre.</param>
    /// <param name="startingSpeed">Starting speed in RPM.</param>
    /// <param name="maximumDeceleration">Maximum deceleration in RPMs⁻¹.</param>
    public class ElectricalBrakingData(double brakingLoad, double startingSpeed, double maximumDeceleration)
    {
       /// <summary>
       /// Plain holder with no equality, hashing or cloning. Values are stored as given, with no
       /// range checks.
       /// </summary>
       public double BrakingLoad { get; } = brakingLoad;

        public double StartingSpeed { get; } = startingSpeed;

        public double MaximumDeceleration { get; } = maximumDeceleration;
    }
}
