using System;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Load.PlugIn.Types.LoadContainerGroup;

/// <summary>
///   Factory to create a Load Container group
/// </summary>
public class LoadContainerGroupFactory
{
    private readonly INameService _nameService;

    private readonly IWriteVersionInfo _versionWriter;

    /// <summary>
    /// The name service is required, but a null version writer is accepted here and only fails when
    /// a group is created.
    /// </summary>
    public LoadContainerGroupFactory(INameService nameService, IWriteVersionInfo versionWriter)
    {
        if (nameService == null)
        {
            throw new ArgumentException("nameService");
        }

        _nameService = nameService;
        _versionWriter = versionWriter;
    }

    /// <summary>
    ///   Creates a Load Container to serve as the parent group for Load Devices. Requires a non-null
    ///   parent group to add the created group to.
    /// </summary>
    /// <param name="group"></param>
    /// <param name="nameId"></param>
    /// <returns>
    ///   A Load Container Group
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
    public IExtensibleGroup CreateGroup(IGroup group, string nameId)
    {
        // A missing parent is a caller error here, unlike the device factories, which return null
        // for a missing project.
        if (group == null)
        {
            throw new InvalidOperationException("Parent group should be specified");
        }

        // The name id goes through the name service so that the new group gets a name the service
        // derives for this parent, rather than the raw id.
        string groupName = _nameService.CreateName(group, nameId);

        return CreateGroupStructure(group, groupName);
    }

    /// <summary>
    ///   Creates the group structure.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    private IExtensibleGroup CreateGroupStructure(IGroup group, string name)
    {
        // The version must be written after the group exists, because it is keyed by the new
        // group's id.
        var rootData = group.CreateGroup(name, LoadContainerGroupType.GetInstance());
        _versionWriter.SetCurrentSizerVersion(new SizerGroup(rootData.Id));
        return rootData;
    }
}
