using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the group of control supply modules of a DC link (identifiable, as 151's properties view takes it).
/// </summary>
public interface IReadOnlyControlSupplyModuleGroup : IReadOnlyIdentifiable
{
    new string Id { get; }
    string Name { get; }
    IEnumerable<IReadOnlyControlSupplyModule> GetControlSupplyModules();
    IReadOnlyControlSupplyModule? GetControlSupplyModuleById(string deviceId);
}
