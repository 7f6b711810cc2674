using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve DRIVE-CLiQ specific data that is used during printing.
    /// </summary>
    public interface IDriveCliqDataSource
    {
        /// <summary>
        /// Returns the DRIVE-CLiQ wiring data for the device passed to the factory.
        /// </summary>
        DQPrintingData GetPrintingData();
    }
}
