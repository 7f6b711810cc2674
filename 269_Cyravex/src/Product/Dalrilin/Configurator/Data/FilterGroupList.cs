// The two filter groups (main article and accessory selection) of a Dalrilin data file (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    /// <summary>
    /// A group is the element whose "name" attribute is "MainArticleSelection" or "AccessorySelection" and that holds
    /// "option" elements; a device type without one of them gets an empty group of that name.
    /// </summary>
    public class FilterGroupList : IFilterGroupList
    {
        public const string MainArticleSelectionName = "MainArticleSelection";
        public const string AccessorySelectionName = "AccessorySelection";

        public FilterGroupList(XElement xml)
        {
            MainArticleSelection = ReadGroup(xml, MainArticleSelectionName);
            AccessorySelection = ReadGroup(xml, AccessorySelectionName);
        }

        public FilterGroup AccessorySelection { get; }

        public IEnumerable<FilterOption> AllOptions => MainArticleSelection.Options.Concat(AccessorySelection.Options);

        public FilterGroup MainArticleSelection { get; }

        private static FilterGroup ReadGroup(XElement xml, string name)
        {
            var element = xml.DescendantsAndSelf()
                             .FirstOrDefault(e => (string)e.Attribute("name") == name && e.Descendants("option").Any())
                       ?? new XElement("group", new XAttribute("name", name));
            return new FilterGroup(element);
        }
    }
}
