using Shared.Common.DomainModel;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// Interface to provide ElectricalBrakingRampData
    /// </summary>
    public interface IElectricalBrakingRamp : ICloneable<IElectricalBrakingRamp>
    {
        /// <summary>
        /// returns the braking load
        /// </summary>
        double BrakingLoad { get; }

        /// <summary>
        /// returns the load speed
        /// </summary>
        double LoadSpeed { get; }

        /// <summary>
        /// returns the deceleration
        /// </summary>
        double Deceleration { get; }

        /// <summary>
        /// returns the peak power
        /// </summary>
        double PeakPower { get; }

        /// <summary>
        /// Returns <see cref="ElectricalBrakingData"/> divided by given factor 
        /// </summary>
        /// <param name="maxLoadRatio">Ratio to divide</param>
        IElectricalBrakingRamp GetDividedElectricalBrakingRampData(double maxLoadRatio);
    }
}
