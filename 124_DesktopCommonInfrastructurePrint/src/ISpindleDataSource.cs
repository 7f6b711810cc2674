using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve spindle specific data that is used during printing
    /// </summary>
    public interface ISpindleDataSource : IBaseDataSource
    {
        /// <summary>
        /// Exposes the mechanical system source so spindle pages can reuse its data.
        /// </summary>
        IMechanicalSystemDataSource MechanicalSystemDataSource { get; }
        /// <summary>
        /// Load points are split into two printed columns.
        /// </summary>
        PrintableTable<LoadPointRow> GetLeftColumnLoadPoints();
        PrintableTable<LoadPointRow> GetRightColumnLoadPoints();
    }
}
