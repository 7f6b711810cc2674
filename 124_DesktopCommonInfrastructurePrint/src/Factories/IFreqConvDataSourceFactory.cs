namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve converter specific data that is used during printing
    /// </summary>
    public interface IFreqConvDataSourceFactory
    {
        /// <summary>
        /// The flag turns on logging of article texts while the data is collected.
        /// </summary>
        IFreqConvDataSource GetFreqConvDataSource(string parentAxisId, bool isArticleTextLoggingEnabled);
    }
}
