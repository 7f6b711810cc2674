/*
 * Declares two factories that take an axis: one builds the alien motor controller, the other
 * returns the details strategy and its state machine together as one tuple.
 */
#nullable disable
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.UI.Backend.Interfaces.Alien;

public interface IControllerFactory
{
	IAlienMotorController Create(IAxis axis);
}

public interface IDetailsControllerStrategyFactory
{
	(IControllerStrategyResult<GetAlienMotorDetailsResult> getDetailsControllerStrategy, IControllerStateMachine stateMachine) Create(IAxis axis);
}
