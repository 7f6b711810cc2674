// A group of filter options (main article or accessory selection) of the Dalrilin configurator data (missing from
// the first commit).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    /// <summary>
    /// Reads its "name" attribute and the "option" elements below it; each option's full name is "group.option".
    /// </summary>
    public class FilterGroup
    {
        public FilterGroup(XElement groupElement)
        {
            Name = groupElement.Attribute("name").Value;
            Options = groupElement.Descendants("option").Select(o => new FilterOption(o, Name)).ToList();
        }

        public string Name { get; }

        public List<FilterOption> Options { get; }
    }
}
