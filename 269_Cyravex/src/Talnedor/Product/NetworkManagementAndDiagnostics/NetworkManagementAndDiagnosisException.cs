using System;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics
{
    /// <summary>
    /// Exception thrown when problems occur with the network management and diagnosis functionalities.
    /// </summary>
    public class NetworkManagementAndDiagnosisException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkManagementAndDiagnosisException"/> class.
        /// </summary>
        public NetworkManagementAndDiagnosisException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkManagementAndDiagnosisException"/> class with
        /// a specified message.
        /// </summary>
        /// <param name="message">Message of the exception.</param>
        public NetworkManagementAndDiagnosisException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkManagementAndDiagnosisException"/> class with
        /// a specified message and an inner exception.
        /// </summary>
        /// <param name="message">Message of the exception.</param>
        /// <param name="inner">Inner(wrapped) exception.</param>
        public NetworkManagementAndDiagnosisException(string message, Exception inner) : base(message, inner) { }
    }
}
