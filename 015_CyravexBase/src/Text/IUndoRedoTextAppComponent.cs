using System;
using Cyravex.Undo;

namespace Cyravex.Base.Text
{
    /// <summary>
    /// Undo-/Redo-Text-Liefert Texten für Undo-/Redo.
    /// </summary>
    public interface IUndoRedoTextAppComponent : IDisposable
    {
        /// <summary>
        /// Strich ein Event vor, wenn die aktuelle Patch-Gruppe geändert hat.
        /// </summary>
        event Action<IPatchGroup> CurrentPatchGroupChanged;

        /// <summary>
        /// Beschafft einen Text für die der Redo-Aktion.
        /// </summary>
        /// <returns>Der Text.</returns>
        string GetRedoText();

        /// <summary>
        /// Beschafft einen Text für die der Undo-Aktion.
        /// </summary>
        /// <returns>Der Text.</returns>
        string GetUndoText();
    }
}
