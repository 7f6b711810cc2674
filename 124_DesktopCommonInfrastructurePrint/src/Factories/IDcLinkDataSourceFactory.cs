/*
 * Factory returning the print data source for the DC link named by dcLinkId.
 */
namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    public interface IDcLinkDataSourceFactory
    {
        IDcLinkDataSource GetDcLinkDataSource(string dcLinkId);
    }
}
