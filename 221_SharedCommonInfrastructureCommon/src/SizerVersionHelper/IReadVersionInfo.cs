using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.SizerVersionHelper;

/// <summary>
/// Reads the stored tool version of an object; versions below 11.1 count as unsupported.
/// </summary>
public interface IReadVersionInfo
{
    /// <summary>
    /// Get Sizer version of object
    /// </summary>
    /// <param name="sizerObject"></param>
    /// <returns>Version of sizer (might be <see cref="UnknownSizerVersion" /> if version not found or is older than v11.1</returns>
    System.Version GetSizerVersionOfObject(SizerObject sizerObject);

    /// <summary>
    /// Checks if version is official release
    /// </summary>
    /// <param name="version2Check">version to check</param>
    /// <returns>True if version is official release, false otherwise</returns>
    bool IsVersionOfficialReleased(System.Version version2Check);

    /// <summary>
    /// Checks if version is supported.
    /// A version is supported when it is greater or equal to the SIZER 11.1
    /// </summary>
    /// <param name="version2Check">version to check</param>
    /// <returns>True if version is supported, false otherwise</returns>
    bool IsVersionSupported(System.Version version2Check);
}
