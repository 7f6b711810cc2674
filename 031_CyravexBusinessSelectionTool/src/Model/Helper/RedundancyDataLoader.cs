/*
 * Loads the redundancy module mapping from an XML file beside the executing assembly. It
 * deserializes the file into categories, each holding module entries. A missing or malformed file
 * surfaces as the reader's or serializer's exception.
 */
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Helper;

public class RedundancyDataLoader
{
    private readonly string _filePath = @"data\PowerSupplies\RedundancyModulesMappingList.xml";
    private readonly string _basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;

    public IEnumerable<RedundancyModuleCategory>? GetRedundancyArticle()
    {
        var fullPath = Path.Combine(_basePath, _filePath);

        var serializer = new XmlSerializer(typeof(ArrayOfRedundancyModuleCategory), new XmlRootAttribute("ArrayOfRedundancyModuleCategory"));
        
        using var reader = XmlReader.Create(fullPath);
        var loadedModules = (ArrayOfRedundancyModuleCategory?)serializer.Deserialize(reader);
        // Returns null when deserialization yields no root object. Otherwise it returns a list
        // copy of the categories.
        return loadedModules?.RedundancyModuleCategories.ToList();
    }

    [Serializable]
    [XmlRoot(IsNullable = false)]
    public class ArrayOfRedundancyModuleCategory
    {
        /// <summary>
        /// Maps repeated RedundancyModuleCategory elements directly under the root, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("RedundancyModuleCategory")]
        public RedundancyModuleCategory[] RedundancyModuleCategories { get; set; } = null!;
    }


    public class RedundancyModuleCategory
    {
        public string Category { get; set; } = null!;

        /// <summary>
        /// Expects a Modules wrapper element containing RedundancyModuleInfo elements.
        /// </summary>
        [XmlArrayItem("RedundancyModuleInfo", IsNullable = false)]
        public RedundancyModuleInfo[] Modules { get; set; } = null!;
    }

    public class RedundancyModuleInfo
    {
        public string RedundancyModuleMlfb { get; set; } = null!;
        public string SelectionType { get; set; } = null!;
        /// <summary>
        /// Stored as a byte, so values range from 0 to 255.
        /// </summary>
        public byte ArticleCount { get; set; }
        public bool WithInfoText { get; set; }
    }

}
