/*
 * Adds writes to IReadOnlyAxisPersistence: name, defaults, control mode and group-drive settings
 * (selection flag, motor count, maximum load distribution as SZDouble), each keyed by a SizerGroup
 * rather than a SizerAxis.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;


namespace Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;

public interface IAxisPersistence : IReadOnlyAxisPersistence
{
    void SetName(SizerGroup axis, string axisName);
    void SetAxisDefaults(SizerGroup sizerAxis);
    void SetGroupDriveSelection(SizerGroup sizerAxis, bool groupDriveSelection);
    void SetNumberOfMotorsForGroupDrive(SizerGroup sizerAxis, int numberOfMotorsForGroupDrive);
    void SetMaxLoadDistributionForGroupDrive(SizerGroup sizerAxis, SZDouble maxLoadDistributionForGroupDrive);
    void SetControlMode(SizerGroup sizerAxis, ControlMode controlMode);
}
