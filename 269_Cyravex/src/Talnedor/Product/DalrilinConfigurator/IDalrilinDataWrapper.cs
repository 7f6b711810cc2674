/*
 * Bundles a data source and a persistence object behind one interface.
 */
using Cyravex.Product.Dalrilin.Configurator;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator;
public interface IDalrilinDataWrapper
{
    IData Data { get; }

    IPersistence Persistence { get; }
}
