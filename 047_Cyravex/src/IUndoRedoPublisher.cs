namespace Cyravex;

/// <summary>
/// An interface for managing undo and redo operations.
/// </summary>
public interface IUndoRedoPublisher
{
    /// <summary>
    /// The <see cref="UndoRedoEventHandler"/> delegate, invoked when creating or restoring a snapshot.
    /// </summary>
    event UndoRedoEventHandler DoSnapshot;
}
