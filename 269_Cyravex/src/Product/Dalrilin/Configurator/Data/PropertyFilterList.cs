/*
 * Turns every filter element under the first propertyFilters node into a PropertyFilter, and
 * throws if that node is missing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;

namespace Cyravex.Product.Dalrilin.Configurator.Data;

public class PropertyFilterList : IPropertyFilterList
{
    public PropertyFilterList(XElement xml)
    {
        var propertyFilters = xml.Descendants("propertyFilters").FirstOrDefault();
        if (propertyFilters == null)
            throw new InvalidDataException("Missing XML-Node: propertyFilters");

        // Descendants searches at any depth, so nested filter elements are included as well.
        Filters = propertyFilters.Descendants("filter").Select(x => new PropertyFilter(x)).ToList();
    }

    public List<PropertyFilter> Filters { get; }
}
