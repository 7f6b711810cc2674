using Shared.Motor.DomainModel.LoadData;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// Defines factory for creation of <see cref="ILoadCharacteristics"/> for linear motor applications.
    /// </summary>
    /// <remarks>(Common across applications G150, G130, and PDS)</remarks>
    public interface ILoadCharacteristicsFactory
    {
        /// <summary>
        /// create <see cref="ILoadCharacteristics"/> for linear motor application
        /// </summary>
        /// <param name="ratedForce">rated force of linear motor, used for voltage drop calculation</param>
        /// <param name="velocityAtRatedForce">velocity at rated force</param>
        ILoadCharacteristics Create(double ratedForce, double velocityAtRatedForce);
    }
}
