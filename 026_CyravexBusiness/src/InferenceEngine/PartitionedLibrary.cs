/*
 * Layers a private Library over a shared one. Reads merge both layers, base facts first, while
 * every add, remove and clear touches only the private layer, so the shared library is never
 * changed from here. The onChange callback runs before each mutation, even when that mutation ends
 * up changing nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Cyravex.Business.InferenceEngine {
  public class PartitionedLibrary : ILibrary {
    private readonly ILibrary _base;
    private readonly Action _onChange;
    private readonly ILibrary _self = new Library();

    public PartitionedLibrary(ILibrary library, Action onChange) {
      _base = library;
      _onChange = onChange;
    }

    public PartitionedLibrary(ILibrary library) {
      _base = library;
      _onChange = () => { };
    }

    public IReadOnlyCollection<Fact> OwnContent => _self.Content;

    /// <summary>
    /// Builds a new list on each read, so the result is a snapshot of both layers.
    /// </summary>
    public IReadOnlyCollection<Fact> Content => _base.Content.Concat(_self.Content).ToList();

    public bool Add<T>(T fact) where T : Fact {
      _onChange();
      return _self.Add(fact);
    }

    public void Clear() {
      _onChange();
      _self.Clear();
    }

    public IEnumerable<T> Facts<T>() {
      return _base.Facts<T>().Concat(_self.Facts<T>());
    }

    public IEnumerable<Fact> Facts(FactDescriptor descriptor) {
      return _base.Facts(descriptor).Concat(_self.Facts(descriptor));
    }

    public IEnumerable<T> Facts<T>(Func<T, bool> predicate) where T : Fact {
      return _base.Facts(predicate).Concat(_self.Facts(predicate));
    }

    public void Remove(FactDescriptor descriptor) {
      _onChange();
      _self.Remove(descriptor);
    }

    public void Remove<T>(T fact) where T : Fact {
      _onChange();
      // Only facts in the private layer can be removed. A fact held by the base stays visible
      // through the merged reads.
      _self.Remove(fact);
    }

    public void Remove<T>() where T : Fact {
      _onChange();
      _self.Remove<T>();
    }

    public void Remove<T>(Func<T, bool> predicate) where T : Fact {
      _onChange();
      _self.Remove(predicate);
    }

    /// <summary>
    /// Trims the local store only; the shared base is trimmed by its owner.
    /// </summary>
    public void Trim() {
      _self.Trim();
    }
  }
}
