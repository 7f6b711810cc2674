namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Write access to a DC link; hands out the writable control supply module group.
/// </summary>
public interface IDCLink : IReadOnlyDCLink
{
    new IControlSupplyModuleGroup? GetControlSupplyModuleGroup();
}
