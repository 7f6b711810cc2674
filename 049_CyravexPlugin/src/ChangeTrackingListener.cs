// Written from its caller (PluginCommand.Execute): collects the objects that a plug-in command changes in the solution
// graph, as the facts that the rules are fired for and the transaction commits.
using System.Collections.Specialized;
using Cyravex.ComponentModel;

namespace Cyravex.Plugin;

internal sealed class ChangeTrackingListener : IDisposable
{
    private readonly INotifyObjectChanged _source;
    private readonly List<object> _facts = new();
    private readonly HashSet<object> _seen = new(ReferenceEqualityComparer.Instance);

    public ChangeTrackingListener(INotifyObjectChanged source)
    {
        _source = source;
        _source.ObjectChanged += OnObjectChanged;
    }

    /// <summary>
    ///   The changed objects in the order of their first change, each once; objects added to or removed from a
    ///   collection count as changed, as does the collection's owner.
    /// </summary>
    public object[] GetFacts() => _facts.ToArray();

    public void Dispose()
    {
        _source.ObjectChanged -= OnObjectChanged;
    }

    private void OnObjectChanged(object sender, ObjectChangedEventArgs e)
    {
        for (var args = e; args != null; args = args.InnerObjectChangedEventArgs)
        {
            Add(args.ChangedObject);
            var collectionArgs = args.NotifyCollectionChangedEventArgs;
            if (collectionArgs == null)
            {
                continue;
            }

            foreach (var item in (collectionArgs.NewItems ?? Array.Empty<object>()).Cast<object>()
                         .Concat((collectionArgs.OldItems ?? Array.Empty<object>()).Cast<object>()))
            {
                Add(item);
            }
        }
    }

    private void Add(object fact)
    {
        if (fact != null && _seen.Add(fact))
        {
            _facts.Add(fact);
        }
    }
}
