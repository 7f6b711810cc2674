/*
 * Creates a child group of the main-sub type under a given parent. The name service builds the
 * name from the parent and a name id, the parent creates the group, and the current sizer version
 * is then recorded against the new group's id.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using System;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;

/// <summary>
/// Fabrik für die Erstellung von <see cref="IMainSubGroup"/> Objekten.
/// </summary>
public class MainSubGroupFactory : IMainSubGroupFactory
{
    #region Construction

    private readonly INameService   _nameService;
    private readonly IWriteVersionInfo _versionWriter;

    /// <summary>
    /// Erstellt eine Instanz der <see cref="MainSubGroupFactory"/> Klasse.
    /// </summary>
    /// <param name="services"></param>
    /// <param name="versionWriter"></param>
    public MainSubGroupFactory(
        IBackendServiceContainer        services,
        IWriteVersionInfo               versionWriter)
    {
        // Fails fast unless the container, its Graph and its SessionStorage are set. A missing
        // NameService raises ArgumentException rather than ArgumentNullException.
        ArgumentNullException.ThrowIfNull(services, nameof(services));
        ArgumentNullException.ThrowIfNull(services.Graph);
        ArgumentNullException.ThrowIfNull(services.SessionStorage);

        _nameService = services.NameService ?? throw new ArgumentException($"{nameof(services.NameService)}");
        _versionWriter  = versionWriter;
    }

    #endregion

    #region Public interface

    /// <inheritdoc/>
    public IExtensibleGroup CreateGroup(
        IGroup      group,
        string      nameId)
    {
        if (group is null)
        {
            // A null parent is reported as InvalidOperationException, not ArgumentNullException.
            throw new InvalidOperationException($"Parent group should be specified");
        }

        string? name = _nameService?.CreateName(group, nameId);
        var result = group.CreateGroup(name, MainSubGroupType.GetInstance());

        // Has to run after creation, because the SizerGroup is built from the new group's Id.
        _versionWriter.SetCurrentSizerVersion(new SizerGroup(result.Id));
        return result;
    }

    #endregion
}
