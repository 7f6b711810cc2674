// Builds and changes the structure of a multi-axis group (DC links, axes, control electronics); 191's
// MultiAxisStructureManipulator implements it, 186's MultiAxis and 191's Project call it.
using Cyravex.Plugin;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Project.PlugIn.Interfaces;

/// <summary>
/// Each member works on a group that the caller passes in, and all but CreateNewDcLinkInMultiGroup
/// also take the graph; axes are always passed as lists of string identifiers.
/// </summary>
public interface IMultiAxisStructureManipulator
{
    void CreateCoupledSingleAxisGroupStructure(IGraph graph, IExtensibleGroup multiGroup, IReadOnlyList<string> axisIds);

    /// <summary>
    /// This is the only member that takes an IControlUnitAssignmentHelper, which the coupled
    /// single-axis variant above does without.
    /// </summary>
    void CreateMultiAxisGroupStructure(IGraph graph, IExtensibleGroup multiGroup, IReadOnlyList<string> axisIds, IControlUnitAssignmentHelper controlUnitAssignmentHelper);

    /// <summary>
    /// The three CreateNew methods take an IWriteVersionInfo and return a string for the element
    /// they add; the add methods below accept read-only groups, while the remove method needs a
    /// writable one.
    /// </summary>
    string CreateNewControlElectronicsInMultiGroup(IGraph graph, IExtensibleGroup multiGroup, IWriteVersionInfo versionWriter);

    string CreateNewDcLinkInMultiGroup(IExtensibleGroup multiGroup, IWriteVersionInfo versionWriter);

    string CreateNewAxisInDcLink(IGraph graph, IExtensibleGroup dcLink, IWriteVersionInfo versionWriter);

    void AddAxesToDcLink(IGraph graph, IReadOnlyExtensibleGroup dcLink, IReadOnlyList<string> axisIds);

    void AddAxesToMultiAxisGroup(IGraph graph, IReadOnlyExtensibleGroup multiAxisGroup, IReadOnlyList<string> axisIds);

    void RemoveAxesFromMultiAxis(IGraph graph, IExtensibleGroup multiGroup, IReadOnlyList<string> axisIds);
}
