/*
 * Fact store contract: add, query by type, descriptor or predicate, remove, clear and trim.
 */
namespace Cyravex.Business.InferenceEngine
{
  public interface ILibrary
  {
    System.Collections.Generic.IReadOnlyCollection<Fact> Content { get; }

    /// <summary>
    /// Returns bool, so the caller learns whether the fact was accepted; no other member reports
    /// success.
    /// </summary>
    bool Add<T>(T fact) where T: Fact;

    void Clear();

    System.Collections.Generic.IEnumerable<T> Facts<T>();

    System.Collections.Generic.IEnumerable<Fact> Facts(FactDescriptor descriptor);

    System.Collections.Generic.IEnumerable<T> Facts<T>(System.Func<T, bool> predicate) where T : Fact;

    void Remove(FactDescriptor descriptor);

    void Remove<T>(T fact) where T : Fact;

    void Remove<T>() where T : Fact;

    void Remove<T>(System.Func<T, bool> predicate) where T : Fact;

    /// <summary>
    /// Releases the spare capacity of the store's collections (the facts stay).
    /// </summary>
    void Trim();
  }
}
