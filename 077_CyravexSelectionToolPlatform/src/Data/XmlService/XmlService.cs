// Missing from the first commit: the XML product data service (267 registers it for IXmlService and IPropertyGridItemSerializer): the device-family and device-type XML files of the data folder, their contexts, decision graphs and property grid items.
using System.Globalization;
using System.Xml.Linq;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlService.Parameter;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

/// <summary>
/// Reads the product XML of the data folder, laid out like the product definition graphs beside it: the family F is
/// &lt;data&gt;\F\F.xml (root DeviceFamily), its device type T is &lt;data&gt;\F\T.xml. Each holds "Context" elements
/// named by their Type attribute: the decision tree (SelectionGroup / SelectionCategory / SelectionOption), the
/// property contexts (Group / Category / Option, as the "HwConfigImport" context), "SmartFilters",
/// "AssistentMlfbConfigurator" and the lists read here. A missing file is no XML (null): its contexts are empty.
/// The radio licences and technical structures lie under ApplicationData as the product database's tables do.
/// </summary>
public partial class XmlService : IXmlService, IPropertyGridItemSerializer
{
   #region Constants

   private struct Xml
   {
      public const string Extension = ".xml";
      public const string RadioLicenceFile = "RadioLicences.xml";
      public const string TechnicalStructureFilePrefix = "TechnicalStructure_";

      public struct Elements
      {
         public const string Context = "Context";
         public const string Group = "Group";
         public const string Category = "Category";
         public const string Condition = "Condition";
         public const string RadioLicences = "RadioLicences";
      }

      public struct Attributes
      {
         public const string Type = "Type";
         public const string Key = "Key";
         public const string Value = "Value";
         public const string Id = "Id";
         public const string DeviceType = "DeviceType";
         public const string SelectionTypeId = "SelectionTypeId";
         public const string StructureKey = "StructureKey";
         public const string UsageBinary = "UsageBinary";
         public const string NumericRangeItems = "NumericRangeItems";
      }

      public struct Contexts
      {
         public const string ArticleProperties = "ArticleProperties";
         public const string CompareProperties = "CompareProperties";
         public const string DeviceFeatures = "DeviceFeatures";
         public const string DeviceProperties = "DeviceProperties";
         public const string Limits = "Limits";
         public const string SoftwarePackages = "SoftwarePackages";
      }
   }

   #endregion

   #region Fields

   private readonly IXmlResourceService _xmlResourceService;
   private readonly IProductDatabaseService _databaseService;
   private readonly IFeatureService _featureService;
   private readonly XmlCache _xmlCache = new XmlCache();

   #endregion

   public XmlService(IXmlResourceService xmlResourceService, IProductDatabaseService databaseService, IFeatureService featureService)
   {
      _xmlResourceService = xmlResourceService;
      _databaseService = databaseService;
      _featureService = featureService;
   }

   #region Files

   /// <summary>
   /// The parsed file, cached per path like the other readers of the data folder; null when it doesn't exist.
   /// </summary>
   private XElement ReadXml(string fullPath)
   {
      return System.IO.File.Exists(fullPath) ? _xmlCache.ReadXmlFromCache(fullPath) : null;
   }

   public XElement GetXmlFileByDeviceFamily(string deviceFamily)
   {
      if (string.IsNullOrEmpty(deviceFamily))
      {
         throw new ArgumentNullException(nameof(deviceFamily));
      }

      return ReadXml(System.IO.Path.Combine(_xmlResourceService.GetDataLocation(), deviceFamily, deviceFamily + Xml.Extension));
   }

   public XElement GetXmlFileByDeviceType(string deviceFamily, string deviceType)
   {
      if (string.IsNullOrEmpty(deviceFamily))
      {
         throw new ArgumentNullException(nameof(deviceFamily));
      }

      if (string.IsNullOrEmpty(deviceType))
      {
         throw new ArgumentNullException(nameof(deviceType));
      }

      return ReadXml(System.IO.Path.Combine(_xmlResourceService.GetDataLocation(), deviceFamily, deviceType + Xml.Extension));
   }

   /// <summary>
   /// The first context of the given type in the file, or null (no file, no such context).
   /// </summary>
   private static XElement GetContext(XElement xmlElement, string contextType)
   {
      return xmlElement?.Descendants(Xml.Elements.Context).FirstOrDefault(context => context.Attribute(Xml.Attributes.Type)?.Value == contextType);
   }

   /// <summary>
   /// The given attribute of every element directly below the context, in file order.
   /// </summary>
   private static IEnumerable<string> GetContextValues(XElement xmlElement, string contextType, string attributeName)
   {
      var context = GetContext(xmlElement, contextType);
      if (context == null)
      {
         return new List<string>();
      }

      return context.Elements().Select(element => element.Attribute(attributeName)?.Value).Where(value => !string.IsNullOrEmpty(value)).ToList();
   }

   #endregion

   #region Property grid items

   public IEnumerable<PropertyGridItem> GetProperties(DeviceFamily deviceFamily, DeviceType deviceType, string ofContext)
   {
      var context = GetContext(GetXmlFileByDeviceType(deviceFamily.Name, deviceType.Name), ofContext);
      return XmlHwConfigHelper.DeserializePropertyGridItems(context);
   }

   public IList<PropertyGridItem> GetDeviceProperties(DeviceFamily deviceFamily, DeviceType deviceType)
   {
      return GetProperties(deviceFamily, deviceType, Xml.Contexts.DeviceProperties).ToList();
   }

   public IEnumerable<PropertyGridItem> GetLimits(DeviceFamily deviceFamily, DeviceType deviceType)
   {
      return GetProperties(deviceFamily, deviceType, Xml.Contexts.Limits);
   }

   public IEnumerable<PropertyGridItem> GetHwConfigInformations(DeviceType deviceType)
   {
      // The helper reads the "HwConfigImport" context; a device type without XML has none.
      return GetXmlFileByDeviceType(deviceType.DeviceFamily.Name, deviceType.Name) == null
         ? new List<PropertyGridItem>()
         : XmlHwConfigHelper.GetHwConfigInformations(this, deviceType);
   }

   /// <summary>
   /// The items of the "ArticleProperties" context, each with the Condition elements of its category
   /// (Type "Inclusion" or "Exclusion", Key "ArticleGroup" or a property key, Value).
   /// </summary>
   public Dictionary<PropertyGridItem, IEnumerable<Condition>> GetArticleProperties(DeviceFamily deviceFamily, DeviceType deviceType)
   {
      var context = GetContext(GetXmlFileByDeviceType(deviceFamily.Name, deviceType.Name), Xml.Contexts.ArticleProperties);
      var items = XmlHwConfigHelper.DeserializePropertyGridItems(context).ToList();

      // The reader makes one item per category from the first group that names its SelectionTypeId on, so the
      // categories are taken in the same order to pair each item with its conditions.
      var categories = new List<XElement>();
      var groupNamed = false;
      foreach (var group in context?.Descendants(Xml.Elements.Group) ?? Enumerable.Empty<XElement>())
      {
         groupNamed |= group.Attribute(Xml.Attributes.SelectionTypeId) != null;
         if (groupNamed)
         {
            categories.AddRange(group.Descendants(Xml.Elements.Category));
         }
      }

      return items.Zip(categories, (item, category) => new KeyValuePair<PropertyGridItem, IEnumerable<Condition>>(item,
                     category.Descendants(Xml.Elements.Condition).Select(condition => new Condition
                     {
                        Type = condition.Attribute(Xml.Attributes.Type)?.Value,
                        Key = condition.Attribute(Xml.Attributes.Key)?.Value,
                        Value = condition.Attribute(Xml.Attributes.Value)?.Value
                     }).ToList()))
                  .ToDictionary(pair => pair.Key, pair => pair.Value);
   }

   /// <summary>
   /// The items of a property grid file, relative to the data folder (e.g. "Plugin\EquipmentIdentifier.xml"), laid out
   /// as a context; a missing file has none.
   /// </summary>
   public IEnumerable<PropertyGridItem> DeserializePropertyGridItems(string relativePath)
   {
      var path = System.IO.Path.Combine(_xmlResourceService.GetDataLocation(), relativePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
      return XmlHwConfigHelper.DeserializePropertyGridItems(ReadXml(path));
   }

   #endregion

   #region Lists

   public IEnumerable<string> GetCompareProperties(string deviceFamily)
   {
      return GetContextValues(GetXmlFileByDeviceFamily(deviceFamily), Xml.Contexts.CompareProperties, Xml.Attributes.Key);
   }

   [Obsolete("GetDeviceFeatures(string,string) verwenden")]
   public IEnumerable<string> GetDeviceFeatures(DeviceType deviceType)
   {
      return GetDeviceFeatures(deviceType.DeviceFamily.Name, deviceType.Name);
   }

   public IEnumerable<string> GetDeviceFeatures(string familyName, string deviceTypeName)
   {
      return GetContextValues(GetXmlFileByDeviceType(familyName, deviceTypeName), Xml.Contexts.DeviceFeatures, Xml.Attributes.Id);
   }

   /// <summary>
   /// The device types of the software packages that may be assigned to the given (IPC) device type.
   /// </summary>
   public IEnumerable<string> GetIpcSoftwarePackages(string deviceType)
   {
      var deviceFamily = _databaseService.GetDeviceFamily(deviceType);
      if (deviceFamily == null)
      {
         return new List<string>();
      }

      return GetContextValues(GetXmlFileByDeviceType(deviceFamily.Name, deviceType), Xml.Contexts.SoftwarePackages, Xml.Attributes.DeviceType);
   }

   /// <summary>
   /// The radio licences: per licence group (name and antenna group as its first and last attribute) an element per
   /// country ISO code, holding the filters that restrict it. Without the file there are no licences.
   /// </summary>
   public XElement GetRadioLicenceXml()
   {
      // With pathWithPattern the resource service returns the path without checking it, so a missing file is checked here.
      var path = _xmlResourceService.GetApplicationDataXmlPath(Xml.RadioLicenceFile, true);
      return ReadXml(path) ?? new XElement(Xml.Elements.RadioLicences);
   }

   /// <summary>
   /// The two-letter ISO code of a country given by its English, native or display name, or by its code; an unknown
   /// country has the empty code (no radio licence has it).
   /// </summary>
   public string GetCountryIsoCode(string countryName)
   {
      if (string.IsNullOrWhiteSpace(countryName))
      {
         return string.Empty;
      }

      var name = countryName.Trim();
      var region = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                              .Select(culture => new RegionInfo(culture.Name))
                              .FirstOrDefault(info => string.Equals(info.EnglishName, name, StringComparison.OrdinalIgnoreCase) ||
                                                      string.Equals(info.NativeName, name, StringComparison.OrdinalIgnoreCase) ||
                                                      string.Equals(info.DisplayName, name, StringComparison.OrdinalIgnoreCase) ||
                                                      string.Equals(info.TwoLetterISORegionName, name, StringComparison.OrdinalIgnoreCase) ||
                                                      string.Equals(info.ThreeLetterISORegionName, name, StringComparison.OrdinalIgnoreCase));
      return region?.TwoLetterISORegionName ?? string.Empty;
   }

   /// <summary>
   /// The technical structure of a product group: ApplicationData\Technical\TechnicalStructure_&lt;id&gt;.xml, whose
   /// nested elements are the entries (Id, StructureKey, Type, UsageBinary, NumericRangeItems separated by ';'); an
   /// entry of type Remark is a remark of the entry above it. Without the file the structure is empty.
   /// </summary>
   public IEnumerable<ITechnicalStructureObject> GetTechnicalStructure(string productGroupId)
   {
      var path = _xmlResourceService.GetApplicationDataXmlPath(Xml.TechnicalStructureFilePrefix + productGroupId + Xml.Extension, true);
      var root = ReadXml(path);
      return root == null ? new List<ITechnicalStructureObject>() : root.Elements().Select(element => CreateTechnicalStructureObject(element, 0)).ToList();
   }

   private static ITechnicalStructureObject CreateTechnicalStructureObject(XElement element, int indentation)
   {
      Enum.TryParse(element.Attribute(Xml.Attributes.Type)?.Value, true, out TechnicalStructureTypes type);
      byte? usageBinary = byte.TryParse(element.Attribute(Xml.Attributes.UsageBinary)?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var usage)
         ? usage
         : null;
      var numericRangeItems = (element.Attribute(Xml.Attributes.NumericRangeItems)?.Value ?? string.Empty)
                              .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

      var structureObject = new TechnicalStructureObject(element.Attribute(Xml.Attributes.Id)?.Value, element.Attribute(Xml.Attributes.StructureKey)?.Value,
         type, indentation, usageBinary, numericRangeItems);

      foreach (var child in element.Elements())
      {
         var childObject = CreateTechnicalStructureObject(child, indentation + 1);
         (childObject.Type == TechnicalStructureTypes.Remark ? structureObject.Remarks : structureObject.SubStructure).Add(childObject);
      }

      return structureObject;
   }

   #endregion

   #region Decision graphs

   /// <summary>
   /// The family's selection groups, categories and options below the family node.
   /// </summary>
   public DecisionGraph GetDecisionGraph(DeviceFamily deviceFamily)
   {
      var graph = new DecisionGraph(_featureService);
      graph.Add(deviceFamily);

      var xmlElement = GetXmlFileByDeviceFamily(deviceFamily.Name);
      if (xmlElement != null)
      {
         XmlFactory.CreateSelectionGroupNodes(graph, xmlElement, deviceFamily, new DecisionGraphFactory());
      }

      return graph;
   }

   /// <summary>
   /// The selection groups of the family layer's XML (the layer's id names the family) below the layer.
   /// </summary>
   public DecisionGraph GetDecisionGraph(ICatalogItem deviceFamilyLayer)
   {
      var graph = new DecisionGraph(_featureService);
      graph.Add((CatalogItem)deviceFamilyLayer);

      var xmlElement = GetXmlFileByDeviceFamily(deviceFamilyLayer.Id);
      if (xmlElement != null)
      {
         XmlFactory.CreateSelectionGroupNodes(graph, xmlElement, deviceFamilyLayer, new DecisionGraphFactory());
      }

      return graph;
   }

   /// <summary>
   /// The device type's own selection groups below the family node (the graph's root), which the product service
   /// adds to the family's graph.
   /// </summary>
   public DecisionGraph GetExtendDecisionGraphForDeviceType(DeviceFamily deviceFamily, DeviceType deviceType)
   {
      var graph = new DecisionGraph(_featureService);
      graph.Add(deviceFamily);

      var xmlElement = GetXmlFileByDeviceType(deviceFamily.Name, deviceType.Name);
      if (xmlElement != null)
      {
         XmlFactory.CreateSelectionGroupNodes(graph, xmlElement, deviceFamily, new DecisionGraphFactory());
      }

      return graph;
   }

   #endregion

   /// <summary>
   /// Builds the property grid item of one category of a device type's XML: the option describes where and how it
   /// is shown (group, setting name, texts, flags), the value its type, default and choices. The item type follows
   /// the category type as the property grid item factory reads it; radio buttons take the combo box's choices.
   /// </summary>
   public static PropertyGridItem CreatePropertyGridItem(OptionParameter option, ValueParameter value)
   {
      var container = new KeyValueContainer<string, object>();

      container[PropertyGridItem.ValueTopic] = option.Group;
      container[PropertyGridItem.ValueSettingName] = option.Category;
      container[PropertyGridItem.ValueDescription] = option.CategoryDescription;
      container[PropertyGridItem.ValueEnabled] = option.Enabled;
      container[PropertyGridItem.ValueExpand] = option.Expand;
      container[PropertyGridItem.ValueIsResettable] = option.IsResettable;
      container[PropertyGridItem.ValueIgnoreSettingsName] = option.IgnoreSettingsName;
      container[PropertyGridItem.ValueFooter] = option.Footer;
      container[PropertyGridTextWithHyperLinkItem.ValueHyperLinks] = option.HyperLinks;
      container[PropertyGridHeader.ValueAdditionalHeader1] = option.AdditionalHeader1;
      container[PropertyGridHeader.ValueAdditionalHeader2] = option.AdditionalHeader2;
      container[PropertyGridItem.RepeatedPropertyChildItems] = option.ChildItems;
      container[PropertyGridItem.RepetitionCountProperty] = option.RepetitionCountProperty;

      container[PropertyGridItem.ValueValueType] = value.CategoryType;
      container[PropertyGridItem.ValueDefaultValue] = value.CategoryDefaultValue;
      container[PropertyGridComboBoxItem.ValuePossibleValues] = value.Options as Dictionary<string, object> ?? value.Options?.ToDictionary(pair => pair.Key, pair => pair.Value);
      container[PropertyGridNumericUpDownItem.ValueMin] = value.NumericUpDownMin;
      container[PropertyGridNumericUpDownItem.ValueMax] = value.NumericUpDownMax;
      container[PropertyGridNumericUpDownItem.ValueStepSize] = value.NumericUpDownStepSize;
      container[PropertyGridNumericUpDownItem.ValueDecimalPlace] = value.NumericUpDownDecimalPlace;
      container[PropertyGridItem.ValueDataSource] = value.DataSource;
      container[PropertyGridItem.ValueItems] = value.Items;
      if (value.MaxLength > 0)
      {
         container[PropertyGridItem.ValueMaxLength] = value.MaxLength;
      }

      return value.CategoryType == "RadioButton"
         ? new PropertyGridRadioButtonItem(container)
         : PropertyGridItemFactory.CreatePropertyGridItem(container);
   }
}
