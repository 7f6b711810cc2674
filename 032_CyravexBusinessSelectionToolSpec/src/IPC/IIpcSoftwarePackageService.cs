using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.IPC;

/// <summary>
///     Service which determines the fitting software package types for a <see cref="Model.Article" /> user selections and
///     configurations.
/// </summary>
public interface IIpcSoftwarePackageService
{
    /// <summary>
    ///     All allowed <see cref="Model.Article.DeviceType" />s for assigned software packages to 'forDeviceType'.
    /// </summary>
    /// <param name="forDeviceType">The container to add the software package to</param>
    /// <returns>All allowed software package types</returns>
    IEnumerable<string> AllowedSoftwarePackageTypes(string forDeviceType);
}
