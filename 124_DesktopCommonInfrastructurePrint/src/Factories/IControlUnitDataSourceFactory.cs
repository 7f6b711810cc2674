/*
 * Factory returning the control unit print data source; it takes no identifier.
 */
namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    public interface IControlUnitDataSourceFactory
    {
        IControlUnitDataSource GetControlUnitDataSource();
    }
}
