/*
 * Typed, read-only view whose constructor copies the given sequence into a list once, so later
 * changes to the source do not show up.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.Results;

internal class ResultList<TResult> : IReadOnlyResultList<TResult>
where TResult : IResult
{
    private readonly IReadOnlyCollection<TResult> _results;

    public ResultList(IEnumerable<TResult> results)
    {
        _results = results.ToList();
    }

    public IEnumerator<TResult> GetEnumerator() => _results.GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() =>
        GetEnumerator();

    public int Count => _results.Count;
    
    /// <summary>
    /// For and In filter that copy into new instances rather than changing this one.
    /// </summary>
    public IReadOnlyResultList<TResult> For(IBusinessObject obj) =>
        new ResultList<TResult>(_results.Where(r => r.AssociatedObject.Equals(obj)));

    public IReadOnlyResultList<TResult> For(
        IBusinessObject obj, Func<TResult, bool> predicate
    ) => new ResultList<TResult>(_results.Where(r => r.AssociatedObject.Equals(obj))
            .Where(predicate));

    /// <summary>
    /// Keeps results whose associated object is of type TBusinessObject or a derived type; a null
    /// associated object fails the is test and is dropped.
    /// </summary>
    public IReadOnlyResultList<TResult> In<TBusinessObject>()
    where TBusinessObject : IBusinessObject =>
        new ResultList<TResult>(_results.Where(r => r.AssociatedObject is TBusinessObject));
} 
