using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve load cycle data that is used during printing.
    /// </summary>
    public interface ILoadCycleDataSource : IBaseDataSource
    {
        /// <summary>
        /// These flags decide which table is printed: imported cycle, constant load values or the
        /// regular table.
        /// </summary>
        bool IsLoadCycleImport { get; }
        bool IsConstantLoad { get; }
        PrintableTableGeneric<ILoadCycleDataRow, LoadCycleTableHeader> GetTableData();
        PrintableTable<ParameterRow> GetOptionalTableData();
        PrintableTable<ParameterRow> GetConstantLoadValues();
        ChartData GetChartData();
        MechanicsData GetMechanicsData();
    }
}
