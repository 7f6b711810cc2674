/*
 * Creates a details controller for a read-only axis. Note that considerOptions comes before
 * useSelectedBaseTypeFromPersistence here, the reverse of SetMotorToShowDetails.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorDetailsControllerFactory
{
    ILinearMotorDetailsController Create(IReadOnlyAxis axis,
        bool considerOptions, bool useSelectedBaseTypeFromPersistence);
}
