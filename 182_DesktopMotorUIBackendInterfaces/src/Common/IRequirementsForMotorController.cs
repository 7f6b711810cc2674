/*
 * The interface is generic over the requirements type; RequirementsForMotor and
 * RequirementsForLinearFeeder both use it. Its change notification is a get/set EventHandler
 * property rather than an event, so any holder can read or overwrite it.
 */
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface IRequirementsForMotorController<TRequirementsForMotor> : IController
{
    EventHandler RequirementsForMotorInformationChanged { get; set; }
    RequirementsForMotorInformation<TRequirementsForMotor> RequirementsForMotorInformation { get; }
}
