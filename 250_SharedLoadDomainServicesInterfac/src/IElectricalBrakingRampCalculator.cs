using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}" />
public interface IElectricalBrakingRampCalculator :
    ICloneable<IElectricalBrakingRampCalculator>
{
    /// <summary>
    /// A new <see cref="ElectricalBrakingRampValidationResult" /> is generated and returned,
    /// updating the <see cref="ElectricalBrakingRampValidationResult"/> value in the DB.
    /// </summary>
    /// <returns>A new <see cref="ElectricalBrakingRampValidationResult" />.</returns>
    ElectricalBrakingRampValidationResult Calculate();
}
