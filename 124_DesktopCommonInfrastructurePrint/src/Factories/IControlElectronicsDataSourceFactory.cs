namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve control electronics specific data that is used during printing.
    /// </summary>
    public interface IControlElectronicsDataSourceFactory
    {
        /// <summary>
        /// A single source is shared by all axes, since each method takes its own id.
        /// </summary>
        IControlElectronicsDataSource GetControlElectronicsDataSource();
    }
}
