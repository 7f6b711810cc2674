/*
 * Returns a new EncoderEvaluationForDriveSystem on every call; the factory keeps no state and
 * needs no axis or project data.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Factories;

public class EncoderEvaluationForDriveSystemFactory : IEncoderEvaluationForDriveSystemFactory
{
	public IEncoderEvaluation Create()
	{
		return new EncoderEvaluationForDriveSystem();
	}
}
