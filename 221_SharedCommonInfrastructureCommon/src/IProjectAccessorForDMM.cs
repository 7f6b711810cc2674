using System;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons;

/// <summary>
/// Gives access to the double motor modules in the project, each its motor module id and base order number.
/// </summary>
public interface IProjectAccessorForDMM
{
    IEnumerable<(string id, string orderNumber)> GetDoubleMotorModulesFromProject();
    bool HasDMMConnection(string deviceId);
    string GetConnectedDeviceId(string deviceId);
        
    /// <summary>
    /// Only this event is declared nullable; the sorting event is not.
    /// </summary>
    event EventHandler? DoubleMotorModuleSelectionChanged;
    event EventHandler SortingChanged;
}
