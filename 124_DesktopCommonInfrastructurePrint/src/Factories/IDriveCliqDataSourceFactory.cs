using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve DRIVE-CLiQ specific data that is used during printing.
    /// </summary>
    public interface IDriveCliqDataSourceFactory
    {
        /// <summary>
        /// Creates a source for the device whose DRIVE-CLiQ wiring is printed.
        /// </summary>
        IDriveCliqDataSource GetDriveCliqDataSource(IReadOnlyAccessor device);
    }
}
