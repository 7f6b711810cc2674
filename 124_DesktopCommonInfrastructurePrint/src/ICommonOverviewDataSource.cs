/*
 * Adds one generic table to the shared sections, made of CommonOverviewRow rows under a
 * CommonOverviewTableHeader.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    public interface ICommonOverviewDataSource : IBaseDataSource
    {
        PrintableTableGeneric<CommonOverviewRow, CommonOverviewTableHeader> GetAllAxisData();
    }
}
