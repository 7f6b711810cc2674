/*
 * Defines a serializable exception whose constructors pass an optional message and inner cause
 * straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model {
    [Serializable]
    public class SolutionFactoryException : Exception {
        public SolutionFactoryException() {
        }

        public SolutionFactoryException(string message) : base(message) {
        }

        public SolutionFactoryException(string message, Exception inner) : base(message, inner) {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data, which the Serializable attribute relies on.
        /// </summary>
        protected SolutionFactoryException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
