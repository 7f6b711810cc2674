/*
 * Adds a map from state keys to integer markers to the patch group.
 */
namespace Cyravex.Undo
{
  using System.Collections.Generic;

  public partial class StatePatchGroup<TPatchValue, TState>: PatchGroup<TPatchValue>, IStatePatchGroup<TState>
  {
    protected readonly IDictionary<TState, int> _markers = new Dictionary<TState, int>();
  }
}
