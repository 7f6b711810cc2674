/*
 * Declares the contract for turning DQ topology data into a printable connections table with typed
 * rows and header.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Factories.Interfaces;

public interface IDqConnectionsTableCreator
{
	PrintableTableGeneric<DqConnectionsRow, DqConnectionsTableHeader> GetConnectionsTable(DQTopologyData topology);
}
