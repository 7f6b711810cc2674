using System;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons;

/// <summary>
/// Gives access to double motor module pairs in the project, each a source and target device id.
/// </summary>
public interface IProjectAccessorForDMM
{
    IEnumerable<(string sourceId, string targetId)> GetDoubleMotorModulesFromProject();
    bool HasDMMConnection(string deviceId);
    string GetConnectedDeviceId(string deviceId);
        
    /// <summary>
    /// Only this event is declared nullable; the sorting event is not.
    /// </summary>
    event EventHandler? DoubleMotorModuleSelectionChanged;
    event EventHandler SortingChanged;
}
