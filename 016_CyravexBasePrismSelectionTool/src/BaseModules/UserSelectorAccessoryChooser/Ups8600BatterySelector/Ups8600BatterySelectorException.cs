using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector
{
    /// <summary>
    /// Exception thrown by the UPS 8600 battery selector.
    /// </summary>
    public class Ups8600BatterySelectorException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ups8600BatterySelectorException"/> class with a specified error message.
        /// </summary>
        public Ups8600BatterySelectorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ups8600BatterySelectorException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        public Ups8600BatterySelectorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
