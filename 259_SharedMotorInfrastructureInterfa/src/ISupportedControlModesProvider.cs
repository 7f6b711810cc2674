/*
 * Declares a provider returning the control modes supported for a list of series ids.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.Infrastructure.Interfaces;

public interface ISupportedControlModesProvider
{
    IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> seriesIds);
}
