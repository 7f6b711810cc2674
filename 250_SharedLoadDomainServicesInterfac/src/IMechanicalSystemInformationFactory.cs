using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces.DomainClasses;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface IMechanicalSystemInformationFactory :
    ICloneable<IMechanicalSystemInformationFactory>
{
    /// <summary>
    /// A new <see cref="MechanicalSystemInformation"/> is being created and returned.
    /// </summary>
    /// <returns>A new <see cref="MechanicalSystemInformation"/>.</returns>
    MechanicalSystemInformation Create();
}
