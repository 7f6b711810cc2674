namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Exceptions
{
    using System;

    /// <summary>
    /// Ausnahme für die Änderungssatz-Graphbildung. 
    /// </summary>
    public class ChangeSetGraphException : Exception
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ChangeSetGraphException"/> Klasse. 
        /// </summary>
        public ChangeSetGraphException()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ChangeSetGraphException"/> Klasse. 
        /// </summary>
        /// <param name="message">Die Fehlermeldung.</param>
        public ChangeSetGraphException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ChangeSetGraphException"/> Klasse. 
        /// </summary>
        /// <param name="message">Die Fehlermeldung.</param>
        /// <param name="inner">Die Ursache für die Fehlermeldung.</param>
        public ChangeSetGraphException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
