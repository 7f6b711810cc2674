using System.Collections.Generic;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Write access to the group of control supply modules of a DC link (hands out writable modules).
/// </summary>
public interface IControlSupplyModuleGroup : IReadOnlyControlSupplyModuleGroup
{
    new IEnumerable<IControlSupplyModule> GetControlSupplyModules();
    new IControlSupplyModule? GetControlSupplyModuleById(string deviceId);
}
