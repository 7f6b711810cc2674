using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Used when the original motor module (motor module of the standard axis) needs to be copied to the target axis.
/// </summary>
/// <param name="Graph">the graph the motor module was changed on</param>
/// <param name="OriginalMotorModuleParentAxisId">the id of the standard axis</param>
/// <param name="TargetAxisId">the id of the axis to which the motor module should be copied</param>
public sealed record CopyOriginalMotorModuleChange(IGraph Graph, string OriginalMotorModuleParentAxisId, string TargetAxisId) : GraphChangeBase(Graph);
