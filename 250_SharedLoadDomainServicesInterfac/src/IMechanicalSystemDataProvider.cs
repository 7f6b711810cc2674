using Shared.Common.DomainModel;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface IMechanicalSystemDataProvider :
    ICloneable<IMechanicalSystemDataProvider>
{
    /// <summary>
    /// It returns a <see cref="IMechanicalSystemData"/> object from the selected mechanic.
    /// </summary>
    /// <returns>A <see cref="IMechanicalSystemData"/> object.</returns>
    IMechanicalSystemData GetMechanicalSystemData();
}
