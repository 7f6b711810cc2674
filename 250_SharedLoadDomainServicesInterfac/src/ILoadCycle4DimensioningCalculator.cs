using Shared.Common.DomainModel;
using Shared.Load.DomainModel;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}" />
public interface ILoadCycle4DimensioningCalculator :
    ICloneable<ILoadCycle4DimensioningCalculator>
{
    /// <summary>
    /// A new <see cref="LoadCycle4DimensioningValidationResult"/> is created and returned and updated in the Db.
    /// </summary>
    /// <returns>A <see cref="LoadCycle4DimensioningValidationResult"/>.</returns>
    LoadCycle4DimensioningValidationResult Calculate();
}
