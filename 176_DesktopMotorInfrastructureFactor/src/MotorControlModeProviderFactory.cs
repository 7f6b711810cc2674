/*
 * Chooses and builds the control mode provider for an axis by its motor kind. Linear axes get a
 * parameterless linear provider, and axes with an alien motor get one based on the technology of
 * the alien motor's active feature. All other axes get a rotary provider fed from the motor
 * database, the selected motor base type and the axis data for motors.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Motor.DomainModel.ProductData;

namespace Desktop.Motor.Infrastructure.Factories;

public class MotorControlModeProviderFactory : IMotorControlModeProviderForAxisFactory
{
	private readonly IReadOnlyProject _project;
	private IDBAdapterForMotors DbAdapter { get; }
	private IAxisDataForMotorFactory AxisDataFactory { get; }

	public MotorControlModeProviderFactory(IReadOnlyProject project,  IDBAdapterForMotors dbAdapter, IAxisDataForMotorFactory axisDataFactory)
	{
		_project = project;
		DbAdapter = dbAdapter;
		AxisDataFactory = axisDataFactory;
	}

	public IControlModeProviderForAxis Create(string axisId)
	{
		IReadOnlyAxis axis = _project.GetAxis(axisId);
		// The order of the checks decides mixed cases: an axis flagged as both linear and alien
		// gets the linear provider.
		if (axis.IsAxis4LinearMotor())
			return CreateLinear();

		if (axis.IsAxisWithAlienMotor())
			return CreateAlien(axis);

		return CreateRotary(axis);
	}

	private IControlModeProviderForAxis CreateAlien(IReadOnlyAxis axis)
	{
		return new MotorControlModeProviderAlien(AlienServiceInputFactory.GetActiveFeatureInfo(axis.GetAlienMotor()).Technology);
	}

	private IControlModeProviderForAxis CreateLinear()
	{
		return new MotorControlModeProviderLinear();
	}

	private IControlModeProviderForAxis CreateRotary(IReadOnlyAxis axis)
	{
		// This is null when the axis has no motor or no selected base type, and the provider
		// receives it as is.
		MotorBaseTypeId? motorBaseTypeId = axis.GetMotor()?.GetSelectedBaseTypeDataId()?.MotorBaseTypeId;
		var axisData4Motors = AxisDataFactory.GetAxisDataForMotor(axis.Id);
		return new MotorControlModeProvider(DbAdapter, motorBaseTypeId, axisData4Motors);
	}
}
