using Shared.Common.DomainModel;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface ILoadDiscretizer :
    ICloneable<ILoadDiscretizer>
{
    /// <summary>
    /// A new <see cref="DiscretizedLoadValidationResult"/> is created and returned and updated in the Db.
    /// </summary>
    /// <returns>A <see cref="DiscretizedLoadValidationResult"/>.</returns>
    DiscretizedLoadValidationResult Calculate();

    /// <param name="progress"><see cref="IProgress{T}" /> with percentage value for progress bar.</param>
    /// <inheritdoc cref="Calculate()"/>
    DiscretizedLoadValidationResult Calculate(
        IProgress<int> progress);

    /// <param name="motorTransmission">The <see cref="ITransmissionChain"/> with the transmission of the motor that contain the motor.</param>
    /// <returns>A new instance of the discretized load on motor shaft.</returns>
    DiscretizedLoad CalculateOnMotorShaft(ITransmissionChain motorTransmission);
}
