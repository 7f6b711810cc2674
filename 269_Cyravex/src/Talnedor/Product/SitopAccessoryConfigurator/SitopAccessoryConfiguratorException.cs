namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator
{
    using System;

    /// <summary>
    /// This exception can be thrown inside the SitopAccessoryConfigurator.
    /// </summary>
    public class SitopAccessoryConfiguratorException : Exception
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="SitopAccessoryConfiguratorException" /> class.
        /// </summary>
        public SitopAccessoryConfiguratorException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SitopAccessoryConfiguratorException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public SitopAccessoryConfiguratorException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SitopAccessoryConfiguratorException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public SitopAccessoryConfiguratorException(string message, Exception inner) : base(message, inner)
        {
        }

        #endregion
    }
}
