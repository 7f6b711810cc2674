using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    /// <summary>
    /// Builds one SlotInfo per RackInfoID from the SlotProperties schema by collecting that id's
    /// PortPrefix, PortName, IsCombo and PortNames rows. Unlike the other caches, no ignored ids
    /// are applied here.
    /// </summary>
    internal class SlotInfosByIdCache : XmlDatabaseServiceCache<Dictionary<int, SlotInfo>>
    {
        public SlotInfosByIdCache(IXmlResourceService xmlResourceService) : base(xmlResourceService)
        {
            // nothing
        }

        protected override Dictionary<int, SlotInfo> GetContent()
        {
            var origin = LoadXmlSchemaFile<SlotProperties>("SlotProperties");
            var result = new Dictionary<int, SlotInfo>();
            // GroupBy yields each RackInfoID once, so result.Add never meets a duplicate key.
            foreach (var group in origin.SlotProperty.GroupBy(item => item.RackInfoID))
            {
                // If a property key appears more than once in a group, only the first row counts;
                // a missing key becomes an empty string below.
                var portPrefix = group.FirstOrDefault(item => item.PropertyKey == "PortPrefix");
                var portSuffix = group.FirstOrDefault(item => item.PropertyKey == "PortName");
                var isComboProperty = group.FirstOrDefault(item => item.PropertyKey == "IsCombo");
                var constition = group.FirstOrDefault(item => item.PropertyKey == "PortNames");
                var prefixValue = portPrefix == null ? string.Empty : portPrefix.PropertyValue;
                var suffixValue = portSuffix == null ? string.Empty : portSuffix.PropertyValue;
                // The == comparison with bool.TrueString is ordinal and case-sensitive: only
                // "True" sets the flag, while "true" or a missing row gives false.
                var isCombo = isComboProperty is not null && isComboProperty.PropertyValue == bool.TrueString;
                var connection = constition == null ? string.Empty : constition.PropertyValue;
                var slotInfo = new SlotInfo(group.Key, prefixValue, suffixValue, isCombo, connection);
                result.Add(group.Key, slotInfo);
            }
            return result;
        }
    }
}
