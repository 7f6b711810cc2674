using Cyravex.Plugin;
using Shared.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Mediator notification that is raised whenever the DMM connection changes regarding
/// its connection graph.
/// </summary>
/// <param name="Graph">The graph in we are currently working</param>
/// <param name="MotorModule">The motor module of the DMM connection</param>
/// <param name="AssignedDeviceId">The ID of the connected DMM, if <paramref name="MotorModule"/> is connected, and <see langword="null"/> otherwise.</param>
public sealed record DmmConnectionCreatedOrRemoved(IGraph Graph,
                                            IReadOnlyDevice MotorModule,
                                            string AssignedDeviceId) : GraphChangeBase(Graph)
{
    /// <summary>
    /// Checks whether the <see cref="AssignedDeviceId"/> was set to <see langword="null"/> and the connection
    /// is removed now.
    /// </summary>
    public bool IsConnectionRemoved() => string.IsNullOrWhiteSpace(AssignedDeviceId);
}
