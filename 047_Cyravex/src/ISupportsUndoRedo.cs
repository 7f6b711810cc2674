namespace Cyravex;

/// <summary>
/// Defines methods for undo and redo functionality.
/// </summary>
public interface ISupportsUndoRedo
{
    /// <summary>
    /// Gets a value indicating whether the last change can be redone.
    /// </summary>
    bool CanRedo { get; }

    /// <summary>
    /// Gets a value indicating whether the last change can be undone.
    /// </summary>
    bool CanUndo { get; }

    /// <summary>
    /// This method is invoked to redo the previously undone changes.
    /// </summary>
    void Redo();

    /// <summary>
    /// This method is invoked to undo the last changes.
    /// </summary>
    void Undo();
}
