/*
 * Groups the assigned-axes rows, power rows and arrangement rows that make up one printed table.
 * The axes and power lists are fixed at construction. The arrangement rows and their cluster
 * header can still be replaced or set afterward.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses
{
    public class DcLinkTableData
    {
        public DataRowList<AssignmentData> AssignedAxesData { get; }

        public DataRowList<PowerTableData> PowerTableData { get; }

        public DataRowList<ArrangementData> ArrangementData { get; set; }

        public string ArrangementClusterHeader { get; set; }

        public DcLinkTableData(DataRowList<AssignmentData> assignedAxesData, DataRowList<PowerTableData> powerTableData, DataRowList<ArrangementData> arrangementData)
        {
            this.AssignedAxesData = assignedAxesData;
            this.PowerTableData = powerTableData;
            this.ArrangementData = arrangementData;
        }
    }
}
