namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve axis specific data that is used during printing
    /// </summary>
    public interface IAxisDataSourceFactory
    {
        /// <summary>
        /// Creates the data source for the axis with the given id.
        /// </summary>
        IAxisDataSource GetAxisDataSource(string axisId);
    }
}
