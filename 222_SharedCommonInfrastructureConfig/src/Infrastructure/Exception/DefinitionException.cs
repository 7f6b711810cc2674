namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Exception
{
    /// <summary>
    /// Thrown when the configuration engine data (XML definitions) is faulty.
    /// </summary>
    public class DefinitionException : System.Exception
    {
        public DefinitionException(string message) : base(message)
        {
        }
    }
}
