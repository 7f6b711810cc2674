namespace Cyravex.Xml
{
    /// <summary>
    /// Thrown when XML that is read does not have the expected content (a missing or invalid element or attribute).
    /// </summary>
    public class InvalidXmlException : Exception
    {
        public InvalidXmlException(string message) : base(message)
        {
        }

        public InvalidXmlException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
