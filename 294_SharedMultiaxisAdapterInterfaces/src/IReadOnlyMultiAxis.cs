using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.Multiaxis.Adapter.Interfaces;

/// <summary>
/// Read access to a multi-axis group: its name and the axes it holds.
/// </summary>
public interface IReadOnlyMultiAxis : IReadOnlyIdentifiable
{
    string Name { get; }

    IReadOnlyList<string> GetAxisIds();

    MultiAxisGroupKind GetGroupKind();

    string? GetDefaultDcLinkId();
}

/// <summary>
/// Read and write access to a multi-axis group.
/// </summary>
public interface IMultiAxis : IReadOnlyMultiAxis
{
    void AddCuaAxis(string axisId);

    void AddAxes(IReadOnlyList<AxisTransformResult> axisTransformResults);

    void TransformToSingleAxes(IReadOnlyList<AxisTransformResult> axisTransformResults);

    /// <summary>Creates a DC link in the group and returns its id.</summary>
    string CreateNewDcLink();

    /// <summary>Creates an axis in the given DC link of the group and returns its id.</summary>
    string CreateNewAxis(string dcLinkId);

    /// <summary>Creates control electronics in the group and returns their id.</summary>
    string CreateNewControlElectronics();
}
