/*
 * Removes Project nodes that carry a "SizerDevicesCount" property once no sizer project device
 * remains. When fires only if at least one such project exists and no device has DeviceTypeId
 * "SizerDriveSystemProject". Example: two flagged projects and zero such devices makes it fire,
 * and Then removes both; a single such device blocks it. The rule is then marked done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(92)]
[AutoRule]
public class DeleteSizerDeviceProjectAutoRule : BaseDeviceAutoRule
{
    public override void Then()
    {
        var projectsWithSizerDrivesCount = SolutionGraph.GetIdentifiables<Project>()
            .Where(project => project.GetProperty("SizerDevicesCount") != null);
        SolutionGraph.Remove(projectsWithSizerDrivesCount);

        MarkAsDone<DeleteSizerDeviceProjectAutoRule>();
    }

    public override bool When()
    {
        if (!base.When()) return false;

        var projectsWithPropertyCount = SolutionGraph.GetIdentifiables<Project>()
            .Count(project => project.GetProperty("SizerDevicesCount") != null);

        var sizerDevicesCount = SolutionGraph.GetIdentifiables<Device>()
            .Count(device => device.DeviceTypeId == "SizerDriveSystemProject");

        return projectsWithPropertyCount >= 1 && sizerDevicesCount < 1;
    }
}
