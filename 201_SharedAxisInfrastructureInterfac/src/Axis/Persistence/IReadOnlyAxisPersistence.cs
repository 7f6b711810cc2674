/*
 * Reads a group's name, its current ControlMode and the modes it supports; each takes a
 * SizerGroup, so any SizerAxis qualifies.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;

public interface IReadOnlyAxisPersistence
{
    string GetName(SizerGroup sizerAxis);
    ControlMode GetControlMode(SizerGroup sizerAxis);
    IEnumerable<ControlMode> GetSupportedControlModes(SizerGroup sizerAxis);
}
