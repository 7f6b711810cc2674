using System;

namespace Cyravex.Talnedor.Product.NewDevice
{
    /// <summary>
    /// The exception thrown by NewDevice classes.
    /// </summary>
    public class NewDeviceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public NewDeviceException()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class with a message describing the exception.
        /// </summary>
        public NewDeviceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class with a message describing the exception and the exception that is the cause of the current exception.
        /// </summary>
        public NewDeviceException(string message, Exception inner) : base(message, inner)
        {
        }

    }
}
