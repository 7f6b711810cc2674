namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve spindle specific data that is used during printing
    /// </summary>
    public interface ISpindleDataSourceFactory
    {
        /// <summary>
        /// Creates the spindle source for the given parent axis.
        /// </summary>
        ISpindleDataSource GetSpindleDataSource(string parentAxisId);
    }
}
