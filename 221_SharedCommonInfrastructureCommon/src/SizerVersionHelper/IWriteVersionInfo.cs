using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.SizerVersionHelper;

/// <summary>
/// Adds writing the running tool version to the version reads.
/// </summary>
public interface IWriteVersionInfo : IReadVersionInfo
{
    /// <summary>
    /// Sets the current Sizer version of the sizerObject.
    /// </summary>
    /// <param name="sizerObject"></param>
    void SetCurrentSizerVersion(SizerObject sizerObject);
}
