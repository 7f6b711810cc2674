using Shared.Common.DomainModel;
using Shared.Load.DomainModel;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface IMechanicalSystemValidator :
    ICloneable<IMechanicalSystemValidator>
{
    /// <summary>
    /// A new <see cref="ValidationResults"/> is created and returned based on the last created
    /// <see cref="MechanicalSystemValidationResult"/> in the database.
    /// </summary>
    /// <returns>A new <see cref="ValidationResults"/>.</returns>
    ValidationResults Validate();
}
