namespace Shared.Load.DomainModel.MechanicalSystems.Project;

/// <summary>
/// Stored value of a mechanical system parameter; a null Value means no number was stored.
/// </summary>
public class ProjectParameterValue
{
    public string Name { get; set; }
    public double? Value { get; set; }
    public byte SigDigit { get; set; }
}
