/*
 * Project event whose action name "create" gives the identifier "project.create".
 */
namespace Cyravex.Base.Tracking.Models.Project.Create;

public class CreateProjectTracking(ProjectTrackingData data) : ProjectTracking(data)
{
    protected override string GetActionName() => "create";
}
