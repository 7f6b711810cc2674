/*
 * Declares the three sections all print data sources share: properties table, general labels and
 * overall state, each built from an accessor.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    public interface IBaseDataSource
    {
        TableData GetPropertiesData(IReadOnlyAccessor accessor);
        GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor);
        OverallState GetOverallState(IReadOnlyAccessor accessor);
    }
}
