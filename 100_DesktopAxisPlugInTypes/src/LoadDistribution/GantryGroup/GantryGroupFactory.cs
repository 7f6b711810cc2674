/*
 * Creates gantry-typed child groups in the graph. CreateGroup takes a parent group and asks the
 * name service for a child name built from that parent and a name id. It then creates the child
 * with the GantryGroupType instance and records the current sizer version on the new group through
 * its id. The constructor rejects a null container, or a container without Graph, SessionStorage
 * or NameService, but keeps only the name service and the version writer.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;

/// <summary>
///     Factory for gantry to handle improved creation of groups inside the graph.
/// </summary>
public class GantryGroupFactory : IGantryGroupFactory
{
    #region Constructors

    /// <param name="services">
    ///     Reference to the container containing the presentation's backend services.
    /// </param>
    /// <param name="versionWriter">Version writer.</param>
    public GantryGroupFactory(IBackendServiceContainer services, IWriteVersionInfo versionWriter)
    {
        ArgumentNullException.ThrowIfNull(services, nameof(services));
        ArgumentNullException.ThrowIfNull(services.Graph);
        ArgumentNullException.ThrowIfNull(services.SessionStorage);
        _nameService = services.NameService ?? throw new ArgumentException(nameof(services.NameService));
        _versionWriter = versionWriter;
    }

    #endregion

    #region Instance fields

    private readonly INameService _nameService;

    private readonly IWriteVersionInfo _versionWriter;

    #endregion

    #region IGantryGroupFactory

    /// <inheritdoc />
    public IExtensibleGroup CreateGroup(IGroup group, string nameId)
    {
        // A null parent stops creation with InvalidOperationException before any naming or version
        // work is done.
        if (group == null)
        {
            throw new InvalidOperationException("Parent group should be specified");
        }

        string  name       = _nameService?.CreateName(group, nameId);
        IExtensibleGroup newGroup = group.CreateGroup(name, GantryGroupType.GetInstance());

        // This runs after creation because the version record is keyed by the new group's Id,
        // which exists only once the child has been created.
        _versionWriter.SetCurrentSizerVersion(new SizerGroup(newGroup.Id));

        return newGroup;
    }

    #endregion
}
