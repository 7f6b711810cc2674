/*
 * Holds PropertyKey items: Add accepts any number at once, and the string lookup may return null.
 */
using System.Collections.Generic;

namespace Cyravex.Business.ProductDefinition.Model.Article;

public interface IPropertyKeyList
{
    void Add(params PropertyKey[] propertyKeys);
    PropertyKey? GetPropertyKey(string key);
    IEnumerable<PropertyKey> GetPropertyKeys();
    bool RemovePropertyKey(PropertyKey propertyKey);
}
