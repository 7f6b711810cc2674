/*
 * Creates, for a read-only axis, a strategy whose result type is GetApplicationRequirementsResult
 * together with an IControllerStateMachine. Both are returned as one named tuple, so the two come
 * from the same Create call for the same axis.
 */
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetApplicationRequirements;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

[SuppressMessage("ReSharper", "SuggestBaseTypeForParameterInConstructor", Justification = "Pre-existing issue")]
public interface IRequirementsControllerStrategyFactory
{
    (IControllerStrategyResult<GetApplicationRequirementsResult> findOrderNumberStrategy,
        IControllerStateMachine findOrderNumberStateMachine) Create(IReadOnlyAxis axis);
}
