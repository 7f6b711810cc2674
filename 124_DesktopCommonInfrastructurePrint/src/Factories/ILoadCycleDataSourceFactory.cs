namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve load cycle data that is used during printing.
    /// </summary>
    public interface ILoadCycleDataSourceFactory
    {
        /// <summary>
        /// Creates the load cycle source for the given axis.
        /// </summary>
        ILoadCycleDataSource GetLoadCycleDataSource(string axisId);
    }
}
