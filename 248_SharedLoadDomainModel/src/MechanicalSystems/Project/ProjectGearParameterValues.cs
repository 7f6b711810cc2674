using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.DomainModel.MechanicalSystems.Project;

/// <summary>
/// Stored form of one transmission element of a project: its index, name and gear type with the
/// values of its parameters (read back into a Transmission by GearPropertySetter).
/// </summary>
public class ProjectGearParameterValues
{
    public int Index { get; set; }
    public string Name { get; set; }
    public TransmissionTypes Type { get; set; }
    public List<ProjectGearParameterValue> Parameters { get; set; } = new List<ProjectGearParameterValue>();
}
