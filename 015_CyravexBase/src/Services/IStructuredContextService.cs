using Cyravex.Structures;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Stellt Zugriff auf die Informationen strukturierten Anwendungskontext bereit.
    /// </summary>
    public interface IStructuredContextService
    {
        /// <summary>
        /// Kapselt strukturierte Anwendungskontextinformationen.
        /// </summary>
        StructuredContextContainer StructuredContextContainer { get; }
    }
}
