/*
 * Double-buffered result store: Add and AddRange write into a write bag, while every query sees
 * only the read bag plus whatever the static result factory supplies. Swap exchanges the bags
 * atomically, so results written during one pass become readable in the next. Typed queries copy
 * matches into a ResultList<TResult>. The untyped For and In wrap their filtered sequence in a new
 * ResultList through a StaticResultFactory, and that list's own bags start empty.
 */
using System.Collections.Concurrent;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.Results;

internal class ResultList : IResultList
{
    private readonly IStaticResultFactory _staticResultFactory;
    private ConcurrentBag<IResult> _toRead;
    private ConcurrentBag<IResult> _toWrite;

    public ResultList(IStaticResultFactory staticResultFactory)
    {
        _staticResultFactory = staticResultFactory;
        _toRead = new ConcurrentBag<IResult>();
        _toWrite = new ConcurrentBag<IResult>();
    }

    /// <summary>
    /// Recomputed on every call, so each enumeration, Count or query copies the read bag with
    /// ToList and asks the factory again.
    /// </summary>
    private IEnumerable<IResult> AllResults()
    {
        var staticResults = _staticResultFactory.Results();
        var results = _toRead.ToList().Concat(staticResults); 
        return DebugShuffle(results); 
    }
    
    /// <summary>
    /// Returns the sequence unchanged: read-bag results first, then static results.
    /// </summary>
    private IEnumerable<T> DebugShuffle<T>(IEnumerable<T> items)
    {
        return items;
    }

    public IReadOnlyResultList For(IBusinessObject obj)
    {
        var staticResults= AllResults().Where(x => x.AssociatedObject.Equals(obj));
        return new ResultList(new StaticResultFactory(staticResults));
    }

    public IReadOnlyResultList<TResult> For<TResult>(
        IBusinessObject obj
    ) where TResult : IResult =>
        new ResultList<TResult>(AllResults().OfType<TResult>().Where(r => r.AssociatedObject.Equals(obj)));

    public IReadOnlyResultList<TResult> For<TResult>(
        IBusinessObject obj, Func<TResult, bool> predicate
    ) where TResult : IResult =>
        new ResultList<TResult>(AllResults().OfType<TResult>().Where(r => r.AssociatedObject.Equals(obj))
            .Where(predicate));
    
    public IReadOnlyResultList<TResult> Of<TResult>() where TResult : IResult =>
        new ResultList<TResult>(this.OfType<TResult>());
    
    public IReadOnlyResultList In<TBusinessObject>() where TBusinessObject : IBusinessObject
    {
        var staticResults= AllResults().Where(r => r.AssociatedObject is TBusinessObject);
        return new ResultList(new StaticResultFactory(staticResults));
    }
    
    public bool AnyIsTrue<TResult>() where TResult : IBooleanResult =>
        AllResults().OfType<TResult>().Any(r => r.IsTrue);

    public bool AnyIsTrue<TResult>(IBusinessObject obj) where TResult : IBooleanResult =>
        AllResults().OfType<TResult>().Any(r => r.AssociatedObject.Equals(obj) && r.IsTrue);

    public void Add(IResult result) => _toWrite.Add(result);
    public void AddRange(IEnumerable<IResult> results)
    {
        foreach (var res in results)
            _toWrite.Add(res);
    }

    /// <summary>
    /// Replaces only the write bag, so results already swapped in stay readable.
    /// </summary>
    public void Clear() => Interlocked.Exchange(ref _toWrite, new ConcurrentBag<IResult>());
    
    /// <summary>
    /// The old read bag becomes the write bag and keeps its earlier results until Clear replaces
    /// it.
    /// </summary>
    public void Swap()
    {
        _toRead = Interlocked.Exchange(ref _toWrite, _toRead);
    }

    public IEnumerator<IResult> GetEnumerator() => AllResults().GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() =>
        AllResults().GetEnumerator();

    public int Count => AllResults().Count();
}
