using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface IMechanicalSystemCalculator :
    ICloneable<IMechanicalSystemCalculator>
{
    /// <summary>
    ///  A new <see cref="MechanicalSystemValidationResult"/> is generated and returned and updated in the DB.
    /// </summary>
    /// <returns>A new <see cref="MechanicalSystemValidationResult"/>.</returns>
    MechanicalSystemValidationResult Calculate();
}
