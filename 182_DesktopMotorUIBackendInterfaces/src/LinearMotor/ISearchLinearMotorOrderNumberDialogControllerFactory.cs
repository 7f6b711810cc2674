/*
 * Creates an ISearchLinearMotorOrderNumberDialogController for the axis passed to Create.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ISearchLinearMotorOrderNumberDialogControllerFactory
{
    ISearchLinearMotorOrderNumberDialogController Create(IAxis axis);
}
