using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule
{
    /// <summary>
    /// Manages access to technology data for objects that consume the 24V.
    /// </summary>
    public interface ILineModule24VAdapter
    {
        /// <summary>
        /// Sets the required packages for the 24V consumers on a white graph.
        /// </summary>
        /// <param name="graph">The current graph.</param>
        void SetTstDependencies(IReadOnlyGraph graph);

        /// <summary>
        /// Sets the ports for 24V consumers in a transaction.
        /// </summary>
        /// <param name="graph">The guaranteed writable graph.</param>
        void Set24VPortsInTransaction(IGraph graph, string deviceId, TypeOfConstruction typeOfConstruction);

        /// <summary>
        /// Returns the active interface modules of the 24V.
        /// </summary>
        /// <returns>The list of active interface modules.</returns>
        IEnumerable<LineModule24VConsumerInfo> GetActiveInterfaceModules(string deviceId);

        /// <summary>
        /// Returns the voltage sensing modules of the 24V.
        /// </summary>
        /// <returns>The list of voltage sensing modules.</returns>
        IEnumerable<LineModule24VConsumerInfo> GetVoltageSensingModules(string deviceId);
    }
}
