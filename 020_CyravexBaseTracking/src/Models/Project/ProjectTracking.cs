/*
 * Fixes the "project" action prefix for project events, and each subclass supplies the action
 * name.
 */
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.Project;

public abstract class ProjectTracking : Tracking
{
    protected ProjectTracking(ProjectTrackingData data) : base(data)
    {

    }

    protected override string GetActionPrefix() => "project";
}
