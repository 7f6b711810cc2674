using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

/// <summary>
/// Provider with methods to get systemic data at gearbox
/// </summary>
public interface ISystemicDataAtGearboxProvider
{
    /// <summary>
    /// Gets the systemic data at gearbox.
    /// </summary>
    /// <param name="baseTypeOrderNumber">The base type order number.</param>
    /// <param name="baseTypeShortOptions">The base type short options.</param>
    /// <param name="gearboxId">The gearbox id.</param>
    /// <param name="gearboxRatio">The gearbox ratio.</param>
    /// <param name="freqConvSeriesId">The frequency converter series identifier.</param>
    /// <param name="referenceVoltage">The reference voltage.</param>
    /// <param name="gearLubricant">The gear lubricant of the gearbox.</param>
    /// <returns> SystemicDataAtGearboxInput and SystemicDataAtGearboxOutput if defined </returns>
    (SystemicDataAtGearboxInput?, SystemicDataAtGearboxOutput) GetSystemicDataAtGearbox(
       string baseTypeOrderNumber,
       string baseTypeShortOptions,
       string gearboxId,
       double gearboxRatio,
       int? freqConvSeriesId,
       double referenceVoltage,
       GearLubricant? gearLubricant);
}
