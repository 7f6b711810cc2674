/*
 * Loads either a single item or a list of items of type T from a named resource.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal interface IGenericJsonLoader
    {
        T LoadItem<T>(string resourceName);
        List<T> LoadItems<T>(string resourceName);
    }
}
