using System;

namespace Cyravex.SelectionTool.Program.App { 
    /// <summary>
    /// Exception, die in der Anwendungsschicht auftreten kann.
    /// </summary>
    public class AppComponentException : Exception {
    
        /// <summary>
        /// Without a message, Message returns the default text that System.Exception supplies.
        /// </summary>
        public AppComponentException() {
        }

        public AppComponentException(string message)
            : base(message) {
        }

        public AppComponentException(string message, Exception inner)
            : base(message, inner){
        }
    }
}
