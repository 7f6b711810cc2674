/*
 * Contract for reading the connection properties between cuId and an axis. It also supplies a
 * control-mode provider keyed by a control unit id rather than an axis id.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface ICuDataForAxisFactory
    {
        CuAxisConnectionProperties GetPropertiesFromAxisConnection(
            string cuId,
            string axisId);

        IControlModeProviderForAxis GetControlModeProvider(string controlUnitId);
    }
}
