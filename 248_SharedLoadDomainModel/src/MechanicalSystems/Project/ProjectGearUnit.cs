using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.MechanicalSystems.Project;

/// <summary>
/// Stored unit of a transmission parameter, by parameter name.
/// </summary>
public class ProjectGearUnit
{
    public string Name { get; set; }
    public UnitId UnitId { get; set; }
}
