/*
 * An ordered list of patches forming one chain: the first is the root, and each later patch sits
 * directly after its parent. Applying walks the list forward, reverting walks it backward, and
 * each patch is called only if it reports having that action.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class PatchGroup<TPatchValue> : IPatchGroup, IDisposable
  {
    protected readonly IList<AbstractPatch<TPatchValue>> _patches = new List<AbstractPatch<TPatchValue>>();

    public void AddPatch(AbstractPatch<TPatchValue> patch)
    {
      // An empty group accepts any patch as its first, even one that has a parent.
      if (!_patches.Any())
      {
        _patches.Add(patch);
        return;
      }

      if (patch.Parent == null)
        throw new PatchGroupException("try to add initial patch with existing patches");

      // The parent is found by reference; for example, with [A, B] and a new child C of A, the
      // list becomes [A, C, B].
      var parent = _patches.FirstOrDefault(p => p == patch.Parent);
      if (parent == null)
        throw new PatchGroupException("parent not in patches list");

      var index = _patches.IndexOf(parent) + 1;

      if (index > _patches.Count)
      {
        _patches.Add(patch);
        return;
      }

      // Insert at Count appends, so a child of the last patch goes to the end.
      _patches.Insert(index, patch);
    }

    public void AddPatches(IEnumerable<AbstractPatch<TPatchValue>> patches)
    {
      foreach (var patch in patches)
        AddPatch(patch);
    }

    public void CallPatchActions()
    {
      foreach (var patch in _patches)
      {
        if (patch.HasAction)
          patch.Action();
      }
    }

    public void CallPatchInverseActions()
    {
      foreach (var patch in _patches.Reverse())
      {
        if (patch.HasInverseAction)
          patch.InverseAction();
      }
    }

    public AbstractPatch<TPatchValue> GetLastPatch()
    {
      if (_patches.Count == 0)
        return null;

      return _patches[_patches.Count - 1];
    }

    public int PatchCount
    {
      get { return _patches.Count; }
    }

    public IEnumerable<AbstractPatch<TPatchValue>> Patches
    {
      get { return _patches; }
    }

    /// <summary>
    /// Disposing each patch cuts its parent and successor links and clears its value, so the
    /// patches no longer work afterwards.
    /// </summary>
    public void Dispose()
    {
      foreach (var patch in Patches)
        patch.Dispose();

      _patches.Clear();
    }
  }
}
