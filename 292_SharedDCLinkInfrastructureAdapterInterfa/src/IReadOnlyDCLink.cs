namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a DC link (the group of line, motor, braking and control supply modules sharing one DC bus).
/// Holds the members its callers so far use; the callers of the DC link plug-in add theirs as they are built.
/// </summary>
public interface IReadOnlyDCLink : Shared.Common.Infrastructure.Commons.NewAdapterGeneration.IReadOnlyIdentifiable
{
    string Id { get; }
    string ParentId { get; }
    string Name { get; }
    IReadOnlyControlSupplyModuleGroup? GetControlSupplyModuleGroup();
    IEnumerable<string> GetAssignedAxes();
    Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.IReadOnlyLineModule? GetLineModuleById(string deviceId);
    IEnumerable<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule> GetLineModules();
}
