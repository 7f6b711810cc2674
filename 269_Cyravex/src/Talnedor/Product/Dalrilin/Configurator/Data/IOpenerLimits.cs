/*
 * Returns a string value per OCS property key, which may be null.
 */
using Cyravex.Product.Dalrilin.Configurator;

namespace Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;

public interface IOpenerLimits
{
    string? GetPropertyKeyValue(OcsPropertyKey propertyKey);
}
