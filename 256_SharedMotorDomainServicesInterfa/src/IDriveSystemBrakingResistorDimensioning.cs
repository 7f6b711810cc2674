using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// Interface to provide the dimensioning of a drive system brake resistor
    /// </summary>
    /// <remarks>(Common across applications OPD, G150, G130, and PDS)</remarks>
    public interface IDriveSystemBrakingResistorDimensioning
    {
        /// <summary>
        /// check and dimension a DriveSystemBrakingResistor
        /// </summary>
        /// <param name="brakingResistorId"></param>
        /// <param name="frequencyConverterId"></param>
        /// <param name="data4FreqConvDeratingFactors"></param>
        /// <param name="powerOnMotor"></param>
        /// <param name="electricalBrakePeakPower"></param>
        /// <param name="deltaT"></param>
        /// <param name="totalDuration"></param>
        /// <param name="isCustomBrakingResistorSelected"></param>
        /// <returns></returns>
        DriveSystemBrakingResistorDimensioningResults GetDriveSystemBrakingResistorResults(string brakingResistorId,
            string frequencyConverterId,
            RelevantData4FreqConvDeratingFactors data4FreqConvDeratingFactors,
            PowerDataOnMotor powerOnMotor,
            double? electricalBrakePeakPower,
            double? deltaT,
            double? totalDuration,
            bool isCustomBrakingResistorSelected);
    }
}
