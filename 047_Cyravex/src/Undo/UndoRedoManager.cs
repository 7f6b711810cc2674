/*
 * Keeps an ordered history of patch groups with a cursor on the current one. Undo runs the current
 * group's inverse actions and moves the cursor back, and Redo moves it forward and runs that
 * group's actions. Adding a group drops any redo groups past the cursor and evicts the oldest one
 * when a maximum is set and reached. It then puts the cursor on the new group.
 * CurrentPatchGroupChanged fires after an addition and after undo or redo steps that change the
 * current group reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Undo;

namespace Cyravex.Undo
{
  public class UndoRedoManager<TPatchGroup> : ISupportsUndoRedo, IDisposable, IUndoRedoManager<TPatchGroup>
    where TPatchGroup : IPatchGroup
  {
    public UndoRedoManager()
    { }

    public UndoRedoManager(int maxPatchGroupCount)
    {
      MaxPatchGroupCount = maxPatchGroupCount;
    }

    public event Action<TPatchGroup> CurrentPatchGroupChanged;

    private int _maxPatchGroupCount;
    /// <summary>
    /// -1 means no group is applied: either the history is empty or everything has been undone.
    /// </summary>
    private int _patchGroupPosition = -1;
    private readonly IList<TPatchGroup> _patchGroups = new List<TPatchGroup>();

    #region IUndoRedoManager implementation
    public void AddPatchGroup(TPatchGroup patchGroup)
    {
      // A group already in the history is ignored, so the same instance never appears twice.
      if (_patchGroups.Contains(patchGroup))
        return;

      // Adding after an undo discards the undone groups. For example, with 3 groups and the cursor
      // at 0, groups 2 and 1 are removed.
      if (_patchGroupPosition < _patchGroups.Count - 1)
        ClearRedoPatchGroups();

      // A maximum of 0, which is what the parameterless constructor leaves, means no limit.
      if (0 < MaxPatchGroupCount && _patchGroups.Count >= MaxPatchGroupCount)
        RemoveFirstPatchGroup();

      _patchGroups.Add(patchGroup);
      _patchGroupPosition = _patchGroups.Count - 1;

      var handler = CurrentPatchGroupChanged;
      if(handler != null)
        handler(CurrentPatchGroup);
    }
    /// <summary>
    /// CanRedo needs a group after the cursor, and CanUndo needs the cursor on a group.
    /// </summary>
    public bool CanRedo { get { return 0 < _patchGroups.Count && _patchGroupPosition < _patchGroups.Count - 1; } }
    public bool CanUndo { get { return 0 < _patchGroups.Count && !(0 > _patchGroupPosition); } }
    public void Clear()
    {
      _patchGroupPosition = -1;

      foreach (var item in _patchGroups)
        item.Dispose();

      _patchGroups.Clear();
    }

    public void ClearRedoPatchGroups()
    {
      // Walks back from the end, removing every entry after the cursor; removed groups are not
      // disposed here, unlike in Clear.
      for (var i = _patchGroups.Count - 1; i > _patchGroupPosition; i--)
      {
        var patchGroup = _patchGroups[i];
        _patchGroups.Remove(patchGroup);
      }
    }

    public TPatchGroup CurrentPatchGroup
    {
      get
      {
        if (_patchGroups.Any())
        {
          if (0 <= _patchGroupPosition)
            return _patchGroups[_patchGroupPosition];

          // With the cursor at -1, the first group is returned even though it is not applied.
          return _patchGroups[0];
        }

        return default(TPatchGroup);
      }
    }
    private void DecrementPatchGroupPosition()
    {
      if (0 < _patchGroups.Count && 0 <= _patchGroupPosition)
        _patchGroupPosition--;
    }

    private void IncrementPatchGroupPosition()
    {
      if (_patchGroups.Count - 1 > _patchGroupPosition)
        _patchGroupPosition++;
    }

    public int MaxPatchGroupCount { get
    {
      return _maxPatchGroupCount;
    }
      set
      {
        // Values below 1 throw, so the only way to leave the limit off is the parameterless
        // constructor.
        if (1 > value)
          throw new UndoRedoManagerException("MaxPatchGroupCount must not be smaller than 1");
        _maxPatchGroupCount = value;
      }
    }

    public TPatchGroup NextPatchGroup
    {
      get
      {
        if (_patchGroups.Any() && _patchGroups.Count > _patchGroupPosition + 1)
        {
          return _patchGroups[_patchGroupPosition + 1];
        }

        return default(TPatchGroup);
      }
    }

    public void Redo()
    {
      if (!CanRedo)
        return;

      var oldPatchGroup = CurrentPatchGroup;
      IncrementPatchGroupPosition();
      // The cursor moves first, so the actions run on the group being redone.
      CurrentPatchGroup.CallPatchActions();

      // The event fires only when the current group reference has actually changed.
      if (oldPatchGroup != null
        && !ReferenceEquals(oldPatchGroup, CurrentPatchGroup)
      )
      {
        var handler = CurrentPatchGroupChanged;
        if(handler != null)
          handler(CurrentPatchGroup);
      }
    }

    private void RemoveFirstPatchGroup()
    {
      if (0 < _patchGroups.Count)
      {
        _patchGroups.RemoveAt(0);
        // Moving the cursor back keeps it on the same group after the list shifts left. For
        // example, with max 3 and the cursor at 2, it goes to 1, and the new group then lands at
        // 2.
        DecrementPatchGroupPosition();
      }
    }

    public void Undo()
    {
      if (!CanUndo)
        return;

      var oldPatchGroup = CurrentPatchGroup;
      // Inverse actions run on the group being undone, before the cursor moves off it.
      CurrentPatchGroup.CallPatchInverseActions();
      DecrementPatchGroupPosition();

      if (oldPatchGroup != null
        && !ReferenceEquals(oldPatchGroup, CurrentPatchGroup)
        )
      {
        var handler = CurrentPatchGroupChanged;
        if (handler != null)
          handler(CurrentPatchGroup);
      }
    }
    #endregion IUndoRedoManager implementation
    public void Dispose()
    {
      Clear();
    }
  }
}
