/*
 * Creates the requirements controller for the RequirementsForMotor variant, reading the axis only
 * through IReadOnlyAxis.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface IRequirementsControllerFactory
{
    IRequirementsForMotorController<RequirementsForMotor> Create(IReadOnlyAxis readOnlyAxis);
}
