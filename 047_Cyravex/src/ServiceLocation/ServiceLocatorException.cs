using System;

namespace Cyravex.ServiceLocation
{
    /// <summary>
    /// Thrown when a service cannot be located (no locator provider set, or the service is not
    /// registered).
    /// </summary>
    public class ServiceLocatorException : InvalidOperationException
    {
        public ServiceLocatorException(string message) : base(message)
        {
        }

        public ServiceLocatorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
