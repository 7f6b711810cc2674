namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// provider of <see cref="AllLoadsAtStage"/> for a linear motor
    /// </summary>
    /// <remarks>(Common across applications G150, G130, and PDS)</remarks>
    public interface IMechanicalSystemLoadDataProviderForLinearMotors
    {
        /// <summary>
        /// returns the load data for an application with given driving force
        /// </summary>
        AllLoadsAtStage GetLoadData(double motorWeight, double attractionForce);
    }
}
