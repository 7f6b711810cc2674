/*
 * Stores each distinct fact once in a hash set and also groups facts by exact runtime type, so
 * type queries need not scan every fact. Facts<T> caches, per requested type, the per-type lists
 * assignable to it. AddToTypeCache appends each newly created per-type list to every matching
 * cached entry, which keeps that cache current. Removals, rejected duplicates and Clear return
 * facts to FactPool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Cyravex.Business.InferenceEngine {
  public class Library : ILibrary {
    private readonly HashSet<Fact> _facts = new HashSet<Fact>();
    private readonly Dictionary<Type, List<Fact>> _factsByType = new Dictionary<Type, List<Fact>>();
    /// <summary>
    /// Values hold the same List objects as _factsByType, not copies, so adds and removes on a type
    /// list show up in every cached entry.
    /// </summary>
    private readonly Dictionary<Type, List<List<Fact>>> _typeMappingCache = new Dictionary<Type, List<List<Fact>>>();

    public IReadOnlyCollection<Fact> Content => _facts;

    public bool Add<T>(T fact) where T : Fact {
      var added = _facts.Add(fact);
      if (added) {
        AddToTypeCache(fact.GetType(), fact);
        return added;
      }

      // A fact equal to one already stored is not kept. It goes back to FactPool, and the method
      // returns false.
      FactPool.GiveBack(fact);
      return added;
    }

    public IEnumerable<T> Facts<T>() {
      var requestedType = typeof(T);
      if (!_typeMappingCache.TryGetValue(requestedType, out var types)) {
        types = new List<List<Fact>>();
        foreach (var pair in _factsByType) {
          if (requestedType.IsAssignableFrom(pair.Key)) {
            types.Add(pair.Value);
          }
        }
        _typeMappingCache.Add(requestedType, types);
      }

      // ToList copies the result, so callers can remove facts while iterating it. Example:
      // Facts<Fact>() on an empty library caches an empty entry, and a derived fact added later
      // puts its new list into that entry.
      return types.SelectMany(l => l).Cast<T>().ToList();
    }

    public IEnumerable<Fact> Facts(FactDescriptor descriptor) {
      return Content.Where(descriptor.Matches);
    }

    public IEnumerable<T> Facts<T>(Func<T, bool> predicate) where T : Fact {
      return Facts<T>().Where(predicate).ToList();
    }

    public void Remove<T>(T fact) where T : Fact {
      _facts.Remove(fact);
      RemoveFromTypeCache(fact);
      FactPool.GiveBack(fact);
    }

    public void Remove(FactDescriptor descriptor) {
      // The matches are copied first, because removing from _facts while Content's Where is still
      // enumerating it would break the enumeration.
      var removed = Facts(descriptor).ToList();
      foreach (var fact in removed) {
        _facts.Remove(fact);
        RemoveFromTypeCache(fact);
        FactPool.GiveBack(fact, fact.GetType());
      }
    }

    public void Remove<T>() where T : Fact {
      Remove(new FactDescriptor(typeof(T)));
    }

    public void Remove<T>(Func<T, bool> predicate) where T : Fact {
      foreach (var fact in Facts(predicate).ToList()) {
        Remove(fact);
      }
    }

    public void Clear() {
      foreach (var fact in _facts) {
        FactPool.GiveBack(fact);
      }

      _facts.Clear();
      foreach (var list in _factsByType.Values) {
        list.Clear();
      }
    }

    public void Trim() {
      _facts.TrimExcess();
      foreach (var list in _factsByType.Values) {
        list.TrimExcess();
      }
    }

    private void AddToTypeCache(Type type, Fact fact) {
      if (!_factsByType.TryGetValue(type, out var list)) {
        list = new List<Fact>();
        _factsByType.Add(type, list);

        foreach (var pair in _typeMappingCache) {
          if (pair.Key.IsAssignableFrom(type)) {
            pair.Value.Add(list);
          }
        }
      }

      list.Add(fact);
    }

    private void RemoveFromTypeCache(Fact fact) {
      var type = fact.GetType();
      if (_factsByType.TryGetValue(type, out var list)) {
        list.Remove(fact);
      }
    }
  }
}
