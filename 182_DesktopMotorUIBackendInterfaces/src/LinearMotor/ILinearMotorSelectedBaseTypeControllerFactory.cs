/*
 * Creates an ILinearMotorSelectedBaseTypeController for an axis. The SuppressMessage attribute
 * only silences a code-analysis suggestion.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

[SuppressMessage("ReSharper", "SuggestBaseTypeForParameterInConstructor", Justification = "Pre-existing issue")]
public interface ILinearMotorSelectedBaseTypeControllerFactory
{
    ILinearMotorSelectedBaseTypeController Create(IAxis axis);
}
