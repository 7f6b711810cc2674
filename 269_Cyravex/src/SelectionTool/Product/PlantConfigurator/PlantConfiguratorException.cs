namespace Cyravex.SelectionTool.Product.PlantConfigurator
{
    using System;

    /// <summary>
    /// Represents an error that occurs during plant configuration.
    /// </summary>
    public class PlantConfiguratorException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlantConfiguratorException"/> class.
        /// </summary>
        public PlantConfiguratorException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlantConfiguratorException"/> class.
        /// </summary>
        /// <param name="message">The message of the exception.</param>
        public PlantConfiguratorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlantConfiguratorException"/> class.
        /// </summary>
        /// <param name="message">The message of the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public PlantConfiguratorException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
