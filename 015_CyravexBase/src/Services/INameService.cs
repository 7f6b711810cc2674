using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Erstellt einen eindeutigen Namen für Identifizierbare.
    /// </summary>
    public interface INameService
    {
        /// <summary>
        /// Erstellt einen eindeutigen Namen für das Projekt oder Gerät auf Basis von gegebenem Namen.
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="parent">Übergeortnetes Projekt oder Gerät</param>
        /// <param name="name">ID</param>
        /// <returns>Eindeutiger Name</returns>
        string CreateDeviceName(ISolutionGraph graph, Project parent, string name);

    }
}
