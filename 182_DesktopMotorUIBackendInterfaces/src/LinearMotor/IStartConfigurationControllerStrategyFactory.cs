/*
 * Creates a start-configuration strategy, with its IControllerStateMachine, for an axis and
 * product type. The strategy is typed only as object, so using it needs a cast.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface IStartConfigurationControllerStrategyFactory
{
    (object controllerStrategy, IControllerStateMachine stateMachine)
        Create(IAxis axis, DetailedConfigurationProductType productType);
}
