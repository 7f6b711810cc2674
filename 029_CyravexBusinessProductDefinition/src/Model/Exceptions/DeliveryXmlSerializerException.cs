using System.Xml.Schema;

namespace Cyravex.Business.ProductDefinition.Model.Exceptions
{
    /// <summary>
    /// This exception will be thrown by the <see cref="DeliveryXmlSerializer"/>, if there are
    /// any invalid configurer XML files.
    /// </summary>
    /// <seealso cref="Exception"/>
    public class DeliveryXmlSerializerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeliveryXmlSerializerException"/> class.
        /// </summary>
        public DeliveryXmlSerializerException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeliveryXmlSerializerException"/> class.
        /// with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public DeliveryXmlSerializerException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeliveryXmlSerializerException"/> class.
        /// with an error message and a inner exception.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="inner">Inner exception.</param>
        public DeliveryXmlSerializerException(string message, Exception inner) : base(message, inner) { }
    }
}
