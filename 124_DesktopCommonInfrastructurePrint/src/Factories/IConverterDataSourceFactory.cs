namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve converter specific data that is used during printing
    /// </summary>
    public interface IConverterDataSourceFactory
    {
        /// <summary>
        /// The converter is found through its parent axis id.
        /// </summary>
        IConverterDataSource GetConverterDataSource(string parentAxisId);
    }
}
