namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve common overview specific data that is used during printing.
    /// </summary>
    public interface ICommonOverviewDataSourceFactory
    {
        /// <summary>
        /// The common overview spans all axes, so no id is needed.
        /// </summary>
        ICommonOverviewDataSource GetCommonOverviewDataSource();
    }
}
