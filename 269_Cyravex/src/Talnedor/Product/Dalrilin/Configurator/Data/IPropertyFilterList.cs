/*
 * Exposes property filters as a mutable List that callers can change in place.
 */
using Cyravex.Product.Dalrilin.Configurator.Data;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;
public interface IPropertyFilterList
{
    List<PropertyFilter> Filters { get; }
}
