/*
 * Creates, from a read-only axis, the RequirementsForLinearFeeder variant of the generic
 * IRequirementsForMotorController.
 */
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearRequirementsControllerFactory
{
    IRequirementsForMotorController<RequirementsForLinearFeeder> Create(IReadOnlyAxis readOnlyAxis);
}
