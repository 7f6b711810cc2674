using System.Collections.Generic;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the group of control supply modules of a DC link.
/// </summary>
public interface IReadOnlyControlSupplyModuleGroup
{
    string Id { get; }
    string Name { get; }
    IEnumerable<IReadOnlyControlSupplyModule> GetControlSupplyModules();
    IReadOnlyControlSupplyModule? GetControlSupplyModuleById(string deviceId);
}
