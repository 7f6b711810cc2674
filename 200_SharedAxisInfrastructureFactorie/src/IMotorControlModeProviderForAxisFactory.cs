/*
 * Contract for creating the control-mode provider of an axis from its id.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IMotorControlModeProviderForAxisFactory
    {
        IControlModeProviderForAxis Create(string axisId);
    }
}
