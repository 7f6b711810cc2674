using Shared.Common.DomainModel;

namespace Shared.CE.DomainServices.Interfaces;

/// <summary>
/// Motor data of an axis as the control unit checks need it (the axis frequency limit validation).
/// </summary>
public interface IMotorDataForControlUnit : ICloneable<IMotorDataForControlUnit>
{
    /// <summary>
    /// The maximum output frequency (Hz) the motor needs from the converter; null when it can't be worked out.
    /// </summary>
    int? GetMaxMotorOutputFrequency();
}
