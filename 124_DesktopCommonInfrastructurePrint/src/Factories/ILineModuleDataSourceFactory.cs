namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve line module specific data that is used during printing.
    /// </summary>
    public interface ILineModuleDataSourceFactory
    {
        /// <summary>
        /// The line module is found through its parent DC link, and the same factory also supplies
        /// the DC link source.
        /// </summary>
        ILineModuleDataSource GetLineModuleDataSource(string parentDcLinkId);
        IDcLinkDataSource GetDcLinkDataSource(string dcLinkId);
    }
}
