/*
 * Nests patch groups so several can be applied or reverted as one unit, each child group running
 * its own patches.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Groups are applied in list order and reverted in reverse order.
  /// </summary>
  public class CompositePatchGroup : IPatchGroup, IDisposable
  {
    public CompositePatchGroup()
    {
      PatchGroups = new List<IPatchGroup>();
    }

    public IList<IPatchGroup> PatchGroups { get; private set; }

    /// <summary>
    /// Only empties the list; the child groups themselves are not disposed.
    /// </summary>
    public void Dispose()
    {
      PatchGroups.Clear();
    }

    public void CallPatchActions()
    {
      foreach (var patchGroup in PatchGroups)
				patchGroup.CallPatchActions();
    }

    public void CallPatchInverseActions()
    {
			for (var i = PatchGroups.Count - 1; i >= 0; i--)
				PatchGroups[i].CallPatchInverseActions();
    }
  }
}
