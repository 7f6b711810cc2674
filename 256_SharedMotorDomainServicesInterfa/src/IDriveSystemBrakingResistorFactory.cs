namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// Interface to provide the utilization of a drive system brake resistor
    /// </summary>
    /// <remarks>(Common across applications OPD, G150, G130, and PDS)</remarks>
    public interface IDriveSystemBrakingResistorFactory
    {
        /// <summary>
        /// factory method for IDriveSystemBrakingResistorDimensioning
        /// </summary>
        /// <returns></returns>
        IDriveSystemBrakingResistorDimensioning CreateDriveSystemBrakingResistorDimensioning();
    }
}
