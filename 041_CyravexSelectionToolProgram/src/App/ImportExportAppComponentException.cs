using System;

namespace Cyravex.SelectionTool.Program.App { 
    /// <summary>
    /// Exception, die in der Anwendungsschicht auftreten kann, wenn in den ImportExportAppComponents ein Fehler auftritt.
    /// </summary>
    public class ImportExportAppComponentException : Exception {

        public ImportExportAppComponentException(string message) : base(message) {
        }

        /// <summary>
        /// Keeps the underlying import or export failure as InnerException, so its original stack
        /// trace survives.
        /// </summary>
        public ImportExportAppComponentException(string message, Exception inner) : base(message, inner) {
        }
    }
}
