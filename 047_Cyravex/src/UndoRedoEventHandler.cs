namespace Cyravex;

/// <summary>
/// The <see cref="UndoRedoEventHandler"/> delegate.
/// <para>
/// This could be added while instantiating a memento object or msgbox.
/// </para>
/// </summary>
public delegate void UndoRedoEventHandler();
