using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.DCLink.PlugIn.Types.CsmGroup;

/// <summary>
/// The ResourceGroupFactory creates the CsmGroups.
/// </summary>
public sealed class CsmGroupFactory(INameService nameService, IWriteVersionInfo versionWriter) : ICsmGroupFactory
{
    /// <summary>
    /// The CreateGroup method creates a ExtensibleGroup and sets the current sizer version.
    /// </summary>
    /// <param name="group">The IGroup to use.</param>
    /// <param name="nameId">The String to use.</param>
    /// <returns>The created IExtensibleGroup.</returns>
    public IExtensibleGroup? CreateGroup(IGroup group, string nameId)
    {
        // A null group yields null rather than an exception; callers must handle a null result.
        if (group == null)
        {
            return null;
        }

        // If the name service is null, the name passed on is null.
        var name = nameService?.CreateName(group, nameId);
        var csmGroup = group.CreateGroup(name, CsmGroupType.GetInstance());
        // The version is stamped on the new group's id, so it must run after CreateGroup succeeds.
        versionWriter.SetCurrentSizerVersion(new SizerGroup(csmGroup.Id));
        return csmGroup;
    }
}
