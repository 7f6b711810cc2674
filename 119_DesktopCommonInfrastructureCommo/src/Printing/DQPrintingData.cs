/*
 * Holds the data for printing a title, a topology image with a separate flag for whether it is
 * filled, and a table of connection rows.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public sealed record DQPrintingData
{
    public string Title { get; init; }
    public bool IsTopologyImageFilled { get; init; }
    public byte[] TopologyImage { get; init; }
    public PrintableTableGeneric<DqConnectionsRow, DqConnectionsTableHeader> ConnectionsTable { get; init; }
    
    /// <summary>
    /// Starts the title, image and table as empty non-null values, so properties not set in an
    /// initializer never read as null.
    /// </summary>
    public DQPrintingData()
    {
        Title = string.Empty;
        TopologyImage = [];
        ConnectionsTable = new PrintableTableGeneric<DqConnectionsRow, DqConnectionsTableHeader>();
    }
}
