/*
 * Creates the auxiliary current data provider for an axis from the motor and linear-motor database
 * adapters plus two axis flags. One flag says whether the axis is for a linear motor, and the
 * other whether it carries an alien motor.
 */
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories;

public class MotorAuxCurrentProviderFactory : IMotorAuxCurrentProviderFactory
{
	private IReadOnlyProject Project { get; }
	private IDBAdapterForMotors DbAdapterForMotors { get; }
	private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

	public MotorAuxCurrentProviderFactory(IReadOnlyProject project, IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForLinearMotors dbAdapterForLinearMotors)
	{
		Project = project;
		DbAdapterForMotors = dbAdapterForMotors;
		DbAdapterForLinearMotors = dbAdapterForLinearMotors;
	}

	public IAuxiliaryCurrentDataProvider CreateForMotor(string axisId)
	{
		var axis = Project.GetAxis(axisId);

		// An unknown axis id still yields a provider, with both flags set to false.
		return new AuxiliaryCurrentDataProvider(DbAdapterForMotors, DbAdapterForLinearMotors, axis?.IsAxis4LinearMotor() ?? false, axis?.IsAxisWithAlienMotor() ?? false);
	}
}
