using System;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter
{
    /// <summary>
    /// Represents errors that occur during IPC configurator presenter operations.
    /// </summary>
    internal class IpcConfiguratorPresenterException : Exception
    {
        #region [构造函数 | Constructors]

        /// <summary>
        /// Initializes a new instance of the <see cref="IpcConfiguratorPresenterException"/> class.
        /// </summary>
        public IpcConfiguratorPresenterException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IpcConfiguratorPresenterException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public IpcConfiguratorPresenterException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IpcConfiguratorPresenterException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public IpcConfiguratorPresenterException(string message, Exception inner) : base(message, inner)
        {
        }

        #endregion
    }
}
