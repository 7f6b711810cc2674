using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface ILoadValidator :
    ICloneable<ILoadValidator>
{
    /// <summary>
    /// A new <see cref="ValidationResults"/> is created and returned.
    /// </summary>
    /// <returns>A new <see cref="ValidationResults"/>.</returns>
    ValidationResults Validate();

    /// <inheritdoc cref="ILoadDiscretizer.CalculateOnMotorShaft"/>
    IDiscretizedLoad ValidateDiscretizedLoadOnMotorShaft(ITransmissionChain motorTransmissionChain);
}
