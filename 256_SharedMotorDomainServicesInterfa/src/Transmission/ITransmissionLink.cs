using Shared.Common.DomainModel;

namespace Shared.Motor.DomainServices.Interfaces.Transmission
{
    /// <summary>
    /// provides a single transmission link of load forces/torques, accelerations and parameters
    /// </summary>
    /// <remarks>Common across applications G130, G150 and PDS </remarks>
    public interface ITransmissionLink : ICloneable<ITransmissionLink>
    {
        /// <summary>
        /// Identifier of the stage
        /// </summary>
        int Stage { get; }

        /// <summary>
        /// Ratio input/output; typically torque: output/input, speed: input/output, ...
        /// </summary>
        double Ratio { get; }

        /// <summary>
        /// Mass/Inertia of the transmission link, <see cref="Ratio"/> is already considered
        /// </summary>
        double Inertia { get; }

        /// <summary>
        /// Efficiency at input speed and nominal load
        /// </summary>
        double NominalEta { get; }

        /// <summary>
        /// Calculates output, taking into account idle inertia/efficiency
        /// </summary>
        /// <param name="input"></param>
        /// <param name="isPause">indicates whether calculation is in a pause phase or not</param>
        /// <param name="applyFriction">indicator whether or not friction force/torque shall be considered</param>
        ValuesToTransmit CalculateOutput(ValuesToTransmit input, bool isPause, bool applyFriction);

        /// <summary>
        /// Calculates input, taking into account idle inertia/efficiency
        /// </summary>
        /// <param name="output"></param>
        /// <param name="isPause">indicates whether calculation is in a pause phase or not</param>
        /// <param name="applyFriction">indicator whether or not friction force/torque shall be considered</param>
        ValuesToTransmit CalculateInput(ValuesToTransmit output, bool isPause, bool applyFriction);

        /// <summary>
        /// Calculates output during braking process, taking into account idle inertia/efficiency
        /// </summary>
        /// <param name="input"></param>
        ValuesToTransmit CalculateOutputForBraking(ValuesToTransmit input);

        /// <summary>
        /// Calculates input during braking process, taking into account idle inertia/efficiency
        /// </summary>
        /// <param name="output"></param>
        ValuesToTransmit CalculateInputForBraking(ValuesToTransmit output);

        /// <summary>
        /// efficiency estimation at given output speed.
        /// </summary>
        double GetEfficiency(double outputSpeed);
    }
}
