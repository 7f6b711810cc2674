/*
 * Contract that gives, for one axis id, its converter data and a provider of the axis's control
 * modes.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IConverterForAxisFactory
    {
        IConverterDataForAxis GetConverterDataForAxis(string axisId);
        IControlModeProviderForAxis GetControlModeProvider(string axisId);
    }
}
