/*
 * Serves product-specific data read through the XML service: the assistant MLFB configurations for
 * a device type and a map of radio licences grouped by licence name.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.SelectionTool.Platform.Data.XmlService;

namespace Cyravex.SelectionTool.Platform.Product;

public class ProductSpecificService : IProductSpecificService
{
    private readonly IXmlService _xml;

    public ProductSpecificService(IXmlService xmlService)
    {
        _xml = xmlService;
    }

    public IEnumerable<MlfbConfiguration> GetAssistentMlfbConfiguration(DeviceType deviceType)
    {
        return AssistentMlfbConfiguratorXmlHelper.DeserializeAssistentMlfbConfiguration(_xml, deviceType);
    }

    /// <summary>
    /// Keys the result by licence element name. Each group element supplies its name from its first
    /// attribute and its description from its last attribute.
    /// </summary>
    public Dictionary<string, List<RadioLicenceObject>> GetRadioLicenceDictionary()
    {
        var tree = _xml.GetRadioLicenceXml();

        var dictionary = new Dictionary<string, List<RadioLicenceObject>>();
        foreach (var group in tree.Elements())
        {
            var name = group.FirstAttribute.Value;
            var description = group.LastAttribute.Value;

            foreach (var licence in group.Elements())
            {
                var licenceName = licence.Name.LocalName;
                if (!dictionary.ContainsKey(licenceName))
                {
                    dictionary.Add(licenceName, new List<RadioLicenceObject>());
                }

                // One object per group and licence: when the same licence appears again under the
                // same group name, the existing object is reused and further filter IDs are
                // appended to it.
                if (!dictionary[licenceName].Any(item => item.GroupName == name))
                {
                    dictionary[licenceName].Add(new RadioLicenceObject(name, description, new List<int>()));
                }

                var radioLicenceObject = dictionary[licenceName].First(item => item.GroupName == name);

                var filters = licence.Elements().ToList();
                var ids = new List<int>();

                if (filters.Any())
                {
                    // Each filter child's first attribute is parsed with int.Parse, which throws
                    // on a non-numeric value; duplicate IDs are not removed.
                    ids.AddRange(filters.Select(filter => int.Parse(filter.FirstAttribute.Value)));
                }

                radioLicenceObject.FilterIds.AddRange(ids);
            }
        }

        return dictionary;
    }
}
