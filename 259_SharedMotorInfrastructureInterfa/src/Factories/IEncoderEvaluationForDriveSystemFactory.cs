/*
 * Declares a parameterless factory creating encoder evaluation instances for drive systems.
 */
using Shared.Cable.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IEncoderEvaluationForDriveSystemFactory
{
    IEncoderEvaluation Create();
}
