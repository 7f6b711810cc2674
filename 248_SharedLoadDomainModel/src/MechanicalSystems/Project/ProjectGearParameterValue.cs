/*
 * Holds one named, possibly absent gear value with its significant digits and a validity flag.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Project;

public class ProjectGearParameterValue
{
    public string Name { get; set; }
    public double? Value { get; set; }
    public byte SigDigits { get; set; }
    public bool IsValid { get; set; }
}
