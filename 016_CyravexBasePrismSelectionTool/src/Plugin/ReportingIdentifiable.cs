/*
 * Wraps any accessor object as an Identifiable for reporting. It returns the accessor unchanged,
 * names it by its ToString text, and passes logical connection queries to it when it supports
 * them.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class ReportingIdentifiable : Identifiable, IReportingIdentifiable
{
    private readonly object _accessor;

    public ReportingIdentifiable(object accessor)
    {
        _accessor = accessor;
    }

    public object GetAccessor() => _accessor;

    public string GetName() => _accessor.ToString();

    /// <summary>
    /// The logical connections of the wrapped accessor; an object that has none gives none.
    /// </summary>
    public IEnumerable<ILogicalConnection> GetLogicalConnections() =>
        (_accessor as IReadOnlyLogicalConnectable)?.GetLogicalConnections() ?? Enumerable.Empty<ILogicalConnection>();

    /// <summary>
    /// This uses the same fallback as above, with connections filtered by the given type id on the
    /// accessor's side.
    /// </summary>
    public IEnumerable<ILogicalConnection> GetLogicalConnections(Guid connectionTypeId) =>
        (_accessor as IReadOnlyLogicalConnectable)?.GetLogicalConnections(connectionTypeId) ?? Enumerable.Empty<ILogicalConnection>();
}
