namespace Shared.DCLink.DomainModel.DcLink24V;

/// <summary>
///     Connected axis
/// </summary>
/// <param name="Id">Axis Id</param>
/// <param name="Name">Axis Name</param>
/// <param name="MasterAxisName">Axis Master Axis Name</param>
public sealed record ConnectedAxis(
    string Id,
    string Name,
    string MasterAxisName)
{
}
