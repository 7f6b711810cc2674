namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve overview specific data that is used during printing
    /// </summary>
    public interface IOverviewDataSourceFactory
    {
        /// <summary>
        /// Creates the overview source for the given axis.
        /// </summary>
        IOverviewDataSource GetOverviewDataSource(string axisId);
    }
}
