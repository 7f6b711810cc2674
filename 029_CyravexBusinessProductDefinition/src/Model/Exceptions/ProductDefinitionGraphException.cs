namespace Cyravex.Business.ProductDefinition.Model.Exceptions
{
    /// <summary>
    /// This exception will be thrown by the <see cref="Graph"/>, if there is a problem with the directed graph structure.
    /// </summary>
    /// <seealso cref="Exception"/>
    public class ProductDefinitionGraphException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductDefinitionGraphException"/> class.
        /// </summary>
        public ProductDefinitionGraphException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductDefinitionGraphException"/> class.
        /// with a specified error message.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public ProductDefinitionGraphException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductDefinitionGraphException"/> class.
        /// with an error message and a inner exception.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="inner">Inner exception.</param>
        public ProductDefinitionGraphException(string message, Exception inner) : base(message, inner) { }
    }
}
