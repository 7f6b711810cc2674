using Shared.Common.DomainModel;

namespace Shared.Motor.DomainServices.Interfaces.Transmission
{
    /// <summary>
    /// provides the transmission chain of load forces/torques, accelerations and parameters in form of a chain of <see cref="ITransmissionLink" /> s 
    /// </summary>
    /// <remarks>Common across applications OPD, G150, G130, PDS and FCLA</remarks>
    public interface ITransmissionChain : ICloneable<ITransmissionChain>
    {
        /// <summary>
        /// Adds a transmission link
        /// </summary>
        void AddLink(ITransmissionLink transmissionLink);

        /// <summary>
        /// calculates transmission chain - value at chain input[output], taking into account idle inertia/efficiency
        /// </summary>
        /// <param name="output"></param>
        /// <param name="isPause">indicates whether calculation is in a pause phase or not</param>
        /// <param name="applyFriction"></param>
        /// <param name="fromStage">"from" stage</param>
        /// <param name="toStage">"to" stage</param>
        /// <returns></returns>
        ValuesToTransmit CalculateInput(ValuesToTransmit output, bool isPause, bool applyFriction, int fromStage,
            int toStage);

        /// <summary>
        /// calculates transmission chain - value at chain output[input], taking into account idle inertia/efficiency
        /// </summary>
        /// <param name="input"></param>
        /// <param name="isPause">indicates whether calculation is in a pause phase or not</param>
        /// <param name="applyFriction"></param>
        /// <param name="fromStage">"from" stage</param>
        /// <param name="toStage">"to" stage</param>
        /// <returns></returns>
        ValuesToTransmit CalculateOutput(ValuesToTransmit input, bool isPause = false, bool applyFriction = true, int fromStage = int.MinValue,
            int toStage = int.MaxValue);

        /// <summary>
        /// calculates transmission chain - value at chain input[output] corresponding to a braking process
        /// </summary>
        ValuesToTransmit CalculateInputForBraking(ValuesToTransmit output, int fromStage, int toStage);

        /// <summary>
        /// calculates transmission chain - value at chain output[input] corresponding to a braking process
        /// </summary>
        ValuesToTransmit CalculateOutputForBraking(ValuesToTransmit input, int fromStage = int.MinValue, int toStage = int.MaxValue);
    }
}
