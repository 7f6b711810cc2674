using System;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave
{
    // <summary>
    // This exception is used for failures within the LoadSave component.
    // </summary>
    public class LoadSaveException : Exception
    {
        /// <summary>Initialisiert eine neue Instanz der <see cref="LoadSaveException" /> Klasse.</summary>
        public LoadSaveException() { }

        /// <summary>Initialisiert eine neue Instanz der <see cref="LoadSaveException" /> Klasse mit einer angegebenen Fehlermeldung.</summary>
        /// <param name="message">Eine Zeichenfolge, die den Fehler beschreibt.</param>
        public LoadSaveException(string message) : base(message) { }

        /// <summary>Initialisiert eine neue Instanz der <see cref="LoadSaveException" /> Klasse mit einer angegebenen Fehlermeldung und einem Verweis auf die innere Ausnahme, die diese Ausnahme ausgelöst hat.</summary>
        /// <param name="message">Eine Zeichenfolge, die den Fehler beschreibt.</param>
        /// <param name="inner">Die Ausnahme, die die aktuelle Ausnahme ausgelöst hat. Wenn <paramref name="inner" /> nicht null ist, wird die aktuelle Ausnahme in einem Catch-Block ausgelöst, der die innere Ausnahme behandelt.</param>
        public LoadSaveException(string message, Exception inner) : base(message, inner) { }
    }
}
