using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.DcLinkProxyClasses;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    public interface IDcLinkDataSource : IBaseDataSource
    {
        /// <summary>
        /// Braking resistor flags decide which DC link rows are printed.
        /// </summary>
        bool HasCustomBrakingResistor();

        bool HasBrakingResistor();

        DcLinkTableData GetTableData();

        /// <summary>
        /// Returns the power calculation method as a raw byte code.
        /// </summary>
        byte GetPowerCalculationMethod();

        /// <summary>
        /// Gathers the status messages of the DC link and its devices, and their notes.
        /// </summary>
        DeviceStatusMessagesData GetAllDeviceStatusMessages(IReadOnlyAccessor accessor);
    }
}
