/*
 * Supplies display texts for the undo and redo actions and forwards the undo service's
 * CurrentPatchGroupChanged event. Undo text comes from the service's current patch group and redo
 * text from its next one; both are resolved through the text component using the group state's
 * TextId. The constructor subscribes to the service and Dispose removes that subscription.
 */
using Cyravex.Base.Services;
using Cyravex.Undo;
using System;

namespace Cyravex.Base.Text;
public class UndoRedoTextAppComponent : IUndoRedoTextAppComponent
{
    private readonly ITextAppComponent _textAppComponent;
    private readonly IUndoRedoService _undoRedo;

    public event Action<IPatchGroup> CurrentPatchGroupChanged;

    public UndoRedoTextAppComponent(IUndoRedoService service, ITextAppComponent textAppComponent)
    {
        _undoRedo = service;
        _undoRedo.CurrentPatchGroupChanged += OnUndoRedoManagerCurrentPatchGroupChanged;
        _textAppComponent = textAppComponent;
    }

    public string GetRedoText()
    {
        return GetTextFromPatchGroup(_undoRedo.NextPatchGroup);
    }

    /// <summary>
    /// Returns an empty string, never null, when there is no group, no state or an empty TextId.
    /// </summary>
    public string GetTextFromPatchGroup(GraphPatchGroup patchGroup)
    {
        if (patchGroup == null)
        {
            return string.Empty;
        }
        if (patchGroup.State == null)
        {
            return string.Empty;
        }

        if (!string.IsNullOrEmpty(patchGroup.State.TextId))
        {
            return _textAppComponent.GetText(patchGroup.State.TextId);
        }

        return string.Empty;
    }

    public string GetUndoText()
    {
        return GetTextFromPatchGroup(_undoRedo.CurrentPatchGroup);
    }

    private void OnUndoRedoManagerCurrentPatchGroupChanged(IPatchGroup obj)
    {
        if (CurrentPatchGroupChanged != null)
        {
            CurrentPatchGroupChanged(obj);
        }
    }

    public void Dispose()
    {
        _undoRedo.CurrentPatchGroupChanged -= OnUndoRedoManagerCurrentPatchGroupChanged;
    }
}
