using static Cyravex.Shared.FeatureFlag.Feature;
using static Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.CacheGroups;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using CatalogItemBusinessObject = Cyravex.Business.SelectionTool.Model.CatalogItem;
using Validate = Cyravex.Plugin.Validate;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService
{
    /// <summary>
    ///     The class represents a database service that is internally based on XML Transformations.
    /// </summary>
    public class XmlDatabaseService : IProductDatabaseService, IApplicationDatabaseService, IGroupService
    {
        /// <summary>
        ///     is used for the process-time restricition of the output type of the image properties
        /// </summary>
        private const string NoData = "##NO_DATA##";

        private readonly IDataSourceExtension _dataSourceExtension;

        private readonly GeneralCacheGroup _generalCacheGroup;

        private readonly IXmlResourceService _xmlResourceService;

        private System.Globalization.CultureInfo _currentCulture;

        private TextCacheGroup _textCacheGroup;

        /// <summary>
        ///     Initializes a new instance of the <see cref="XmlDatabaseService" /> class.
        /// </summary>
        /// <param name="localeAppComponent">The locale application component which provides informations about the current culture</param>
        /// <param name="xmlResourceService">The xml resource service which provides access to the xml resources</param>
        public XmlDatabaseService(ILocaleAppComponent localeAppComponent, IXmlResourceService xmlResourceService,
            IDataSourceExtension dataSourceExtension)
            : this(
                new GeneralCacheGroup(xmlResourceService, dataSourceExtension),
                new TextCacheGroup(localeAppComponent.CurrentCulture, xmlResourceService, dataSourceExtension),
                xmlResourceService, dataSourceExtension
            )
        {
            _generalCacheGroup.ApplicationProperties.Load();
            _generalCacheGroup.DeviceFamiliesCache.Load();
            _generalCacheGroup.CatalogCache.Load();
            // The technical values are loaded asynchronously, so lookups made right after
            // construction may find that cache incomplete.
            _generalCacheGroup.TechnicalValuesCache.LoadAsync();

            // The handler replaces the whole text cache group whenever the culture changes, so
            // text lookups always use the current language.
            localeAppComponent.CultureChanging += OnCultureChanging;
            _currentCulture = localeAppComponent.CurrentCulture;
        }

        /// <summary>
        ///     Internal constructor for mocking
        /// </summary>
        /// <param name="dataCache"></param>
        /// <param name="textCacheGroup"></param>
        /// <param name="xmlResourceService"></param>
        internal XmlDatabaseService(IDataCache dataCache, TextCacheGroup textCacheGroup,
            IXmlResourceService xmlResourceService, IDataSourceExtension dataSourceExtension)
        {
            _xmlResourceService = xmlResourceService;
            // If the cache passed in is not a GeneralCacheGroup, the field becomes null and every
            // later lookup on it throws.
            _generalCacheGroup = dataCache as GeneralCacheGroup;
            _textCacheGroup = textCacheGroup;
            _dataSourceExtension = dataSourceExtension;
        }

        /// <summary>
        ///     Creates a catalog item for the treeview.
        /// </summary>
        /// <param name="catalogItem">Root item.</param>
        /// <returns>Returns the generated catalog item.</returns>
        private CatalogItemEntity CreateCatalogEntity(ValueObjects.Catalogs catalogItem)
        {
            if (string.IsNullOrEmpty(catalogItem.CatalogItemID))
            {
                throw new XmlDatabaseServiceException("The specified id is null or empty.");
            }

            // set name label.
            string textLabel;

            if (catalogItem.CatalogItemID == "PlantConfigurations")
            {
                textLabel = GetTextDirectly("PlantConfigurationsAndAssistants", _currentCulture);
            }
            else
            {
                textLabel = GetTextDirectly(catalogItem.CatalogItemID, _currentCulture);
            }

            CatalogItemEntity catalogItemEntity = new CatalogItemEntity
            {
                Id = catalogItem.CatalogItemID,
                Text = textLabel,
                ItemType = catalogItem.CatalogItemType,
                Position = catalogItem.CatalogPosition
            };

            return catalogItemEntity;
        }

        /// <summary>
        ///     create a catalog item by the catalog item.
        /// </summary>
        /// <param name="catalogItem">item for getting the information.</param>
        /// <param name="currentCulture">current culture.</param>
        /// <param name="parentCatalogItem">Parent catalog item</param>
        /// <returns>Returns a generated catalog item.</returns>
        private CatalogItemBusinessObject CreateCatalogItem(ValueObjects.Catalogs catalogItem,
            CultureInfo currentCulture, CatalogItemBusinessObject parentCatalogItem)
        {
            if (string.IsNullOrEmpty(catalogItem.CatalogItemID))
            {
                throw new XmlDatabaseServiceException("The specified id is null or empty.");
            }

            // set name label.
            string label;

            IFeatureService featureService = Cyravex.Shared.FeatureFlag.FeatureFlags.Service;
            // The combined label is used only when the assistant feature is in its enabled mode.
            // CreateCatalogEntity uses the combined label in every case.
            if(catalogItem.CatalogItemID == "PlantConfigurations" 
                && featureService.GetMode(CpdAssistantFeature.Instance) == CpdAssistantFeature.EnabledMode)
            {
                label = GetTextDirectly("PlantConfigurationsAndAssistants", currentCulture);
            }
            else
            {
                label = GetTextDirectly(catalogItem.CatalogItemID, currentCulture);
            }

            string articleType = GetArticleTypeForCatalogItem(catalogItem.CatalogItemID);
            CatalogItemBusinessObject newCatalogItem = new CatalogItemBusinessObject(catalogItem.CatalogItemID, label, articleType,
                catalogItem.CatalogItemType, parentCatalogItem);
            newCatalogItem.Position = catalogItem.CatalogPosition;
            newCatalogItem.Source = catalogItem.Device;
            // When the "CatalogTopItem" property is missing, the item is not a top item.
            newCatalogItem.IsTopItem = GetPropertiesValue(catalogItem.CatalogItemID, "CatalogTopItem").FirstOrDefault()?.AsBool() ?? false;
            newCatalogItem.Milestone = new CatalogItemMilestone(
                GetPropertiesValue(catalogItem.CatalogItemID, "Milestone").FirstOrDefault()?.AsInt(),
                GetPropertiesValue(catalogItem.CatalogItemID, "MilestoneDate").FirstOrDefault()?.AsString());
            return newCatalogItem;
        }

        /// <summary>
        ///     Creates a catalog item for the treeview.
        /// </summary>
        /// <param name="catalogItem">Root item.</param>
        /// <param name="currentCulture">current culture.</param>
        /// <returns>Returns the generated catalog item.</returns>
        private CatalogItemBusinessObject CreateCatalogItem(ValueObjects.Catalogs catalogItem,
            CultureInfo currentCulture)
        {
            if (string.IsNullOrEmpty(catalogItem.CatalogItemID))
            {
                throw new XmlDatabaseServiceException("The specified id is null or empty.");
            }

            // set name label.
            string label = GetTextDirectly(catalogItem.CatalogItemID, currentCulture);

            string articleType = GetArticleTypeForCatalogItem(catalogItem.CatalogItemID);
            CatalogItemBusinessObject newCatalogItem = new CatalogItemBusinessObject(catalogItem.CatalogItemID, label, articleType,
                catalogItem.CatalogItemType, null);
            newCatalogItem.Position = catalogItem.CatalogPosition;
            newCatalogItem.Source = catalogItem.Device;
            return newCatalogItem;
        }

        /// <summary>
        ///     Fills the catalog item parents.
        /// </summary>
        /// <param name="entries">The catalog item list.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="item">item to fill.</param>
        private void FillCatalogItemParents(IReadOnlyCollection<ValueObjects.Catalogs> entries,
            CultureInfo culture,
            CatalogItemBusinessObject item)
        {
            // A position with no '.' is a root, which ends the climb up the parent chain.
            if (!item.Position.Contains("."))
            {
                return;
            }

            // The parent's position is the child's position with its last segment removed, so
            // "1.3.4" has the parent "1.3". Each step removes one segment, so the recursion always
            // ends.
            string parentPosition = item.Position.Substring(0, item.Position.LastIndexOf('.'));
            var newEntry = entries.FirstOrDefault(e => e.CatalogPosition == parentPosition);
            if (newEntry == null)
            {
                return;
            }

            var parentItem = CreateCatalogItem(newEntry, culture);
            item.ParentCatalogItem = parentItem;

            FillCatalogItemParents(entries, culture, parentItem);
        }

        /// <summary>
        ///     Gets the article numbers (mlfb) for the type.
        /// </summary>
        /// <param name="productType">An optional type that filters on products for this type.</param>
        /// <returns>Returns a list of IDs.</returns>
        private IEnumerable<string> GetArticleMlfbs(string productType)
        {
            ArgumentNullException.ThrowIfNull(productType, nameof(productType));

            if (!_generalCacheGroup.ArticleDeviceTypeCache.Cache.TryGetValue(productType, out ISet<string> values))
            {
                return Enumerable.Empty<string>();
            }

            return values;
        }

        /// <summary>
        ///     Gets the article numbers (mlfbs) for the given color code.
        /// </summary>
        /// <param name="colorLabelType">The color label type.</param>
        /// <returns>enumerable of article numbers.</returns>
        private IEnumerable<string> GetArticleMlfbsFromColorCode(string colorLabelType)
        {

            if (!_generalCacheGroup.PropertiesCacheByPropertyKey.Cache.TryGetValue("ColourCode", out IList<PropertyValueObject> propertiesValue))
            {
                return new List<string>();
            }

            return propertiesValue.Where(prop => prop.Value.AsString() == colorLabelType).Select(prop => prop.Id);
        }

        /// <summary>
        ///     Gets the catalog article type for a given catalog item id.
        /// </summary>
        /// <param name="catalogItemId">The catalog item id.</param>
        /// <returns>Returns the catalog article type or null.</returns>
        private string GetArticleTypeForCatalogItem(string catalogItemId)
        {
            string articleType = GetArticleType(catalogItemId);
            if (articleType == null)
            {
                return null;
            }

            if (!XmlDatabaseServiceConstants.ArticleTypeToCatalogArticleType.TryGetValue(articleType, out string catalogArticleType))
            {
                return null;
            }

            return catalogArticleType;
        }

        /// <summary>
        ///     Gets all catalog items for a given mlfb.
        /// </summary>
        /// <param name="productType">An optional type.</param>
        /// <returns>Returns the list of item.</returns>
        private IEnumerable<ValueObjects.Catalogs> GetCatalogItems(string productType)
        {
            if (string.IsNullOrEmpty(productType))
            {
                return new List<ValueObjects.Catalogs>();
            }

            if (!_generalCacheGroup.CatalogCache.Cache.TryGetValue(productType, out IList<ValueObjects.Catalogs> catalogs))
            {
                IList<ValueObjects.Catalogs> emptyList = new List<ValueObjects.Catalogs>();
                return emptyList;
            }

            return catalogs;
        }

        /// <summary>
        /// Catalog position of a catalog element identifies the family it belongs to.
        /// The family ist composed from a blank, delimited by a ".", and
        /// the generation of family. The remaining leaves define the elements.
        /// </summary>
        /// <param name="findingPosition">to be evaluated catalog position</param>
        /// <returns>family part of the catalog position</returns>
        private static string GetDeviceFamilyCatalogItemPosition(string findingPosition)
        {
            int catalogGenerationIndex = findingPosition.IndexOf('.', 2);
            return findingPosition.Substring(0, catalogGenerationIndex);
        }

        /// <summary>
        ///     Gets all device types.
        /// </summary>
        /// <returns>List of device types.</returns>
        private IEnumerable<DeviceTypeValueObject> GetDeviceTypes()
        {
            List<DeviceTypeValueObject> deviceTypesBase = _generalCacheGroup.DeviceTypes.Cache;

            // Without an extension, only the cached device types are returned. With one, its ids
            // are appended as new value objects, so an id may appear twice.
            if(_dataSourceExtension == null)
            {
                return deviceTypesBase;
            }

            // extension-related part
            IEnumerable<DeviceTypeValueObject> deviceTypeExtensions =
                _dataSourceExtension.GetDeviceTypeIds()
                    .Select(deviceTypeId => new DeviceTypeValueObject(deviceTypeId));

            return deviceTypesBase.Concat(deviceTypeExtensions);
        }

        /// <inheritdoc />
        public int GetDeviceTypeSort(string deviceTypeId, string familyName)
        {
            // ToList avoids running the extension query again for each test below.
            IEnumerable<DeviceTypeValueObject> deviceTypes = GetDeviceTypes().Where(device => device.Id == deviceTypeId).ToList();
            if (!deviceTypes.Any())
            {
                return 0;
            }

            if (string.IsNullOrEmpty(familyName))
            {
                return deviceTypes.First().Sort;
            }

            var deviceType = deviceTypes.FirstOrDefault(item => item.Family == familyName);
            if (deviceType == null)
            {
                // A type that exists but belongs to a different family gives sort 0 and logs a
                // warning instead of throwing.
                GLog.Warning(this, new Exception($"device type '{deviceTypeId}' could not be assigned to the family '{familyName}'."));
                return 0;
            }

            return deviceType.Sort;
        }

        /// <summary>
        /// Gets the first property defined for the given element and key.
        /// </summary>
        /// <param name="id">id of an element</param>
        /// <param name="propertyKey">property key</param>
        /// <param name="includeTechnicalData">flag if technical values should be used as well</param>
        /// <returns>first property value with unit or null.</returns>
        private ValueWithUnit GetFirstProperty(string id, string propertyKey, bool includeTechnicalData)
        {
            // Plain properties take precedence. Technical values are checked only when no plain
            // property with this key exists and includeTechnicalData is true.
            if (_generalCacheGroup.PropertiesCacheById.Cache.TryGetValue(id, out IList<PropertyValueObject> items))
            {
                PropertyValueObject property = items.FirstOrDefault(pv => pv.Key == propertyKey);
                if (property != null)
                {
                    return property.Value;
                }
            }

            if (!includeTechnicalData)
            {
                return null;
            }

            if (!_generalCacheGroup.TechnicalValuesCache.Cache.TryGetValue(id, out IReadOnlyDictionary<string, ITechnicalValueWithUnit> technicalValues))
            {
                return null;
            }

            if (technicalValues.TryGetValue(propertyKey, out ITechnicalValueWithUnit value))
            {
                return value.ValueWithUnit;
            }

            return null;
        }

        /// <summary>
        ///     Gets the possible ids.
        /// </summary>
        /// <param name="propertyKey">The attribute name.</param>
        /// <param name="propertyValue">The attribute value.</param>
        /// <returns>The list od ids.</returns>
        private IEnumerable<string> GetPossibleIds(string propertyKey, string propertyValue)
        {
            if (!_generalCacheGroup.PropertiesCacheByPropertyKey.Cache.TryGetValue(propertyKey, out IList<PropertyValueObject> propertiesValue))
            {
                return new List<string>();
            }

            return propertiesValue.Where(prop => prop.Value.AsString() == propertyValue).Select(prop => prop.Id);
        }

        /// <summary>
        ///     Gets the possible ids.
        /// </summary>
        /// <param name="propertyKey">The attribute name.</param>
        /// <param name="propertyValue">The attribute value.</param>
        /// <returns>The list of ids.</returns>
        private IEnumerable<string> GetPossibleIdsBlanked(string propertyKey, string propertyValue)
        {
            if (!_generalCacheGroup.PropertiesCacheByPropertyKey.Cache.TryGetValue(propertyKey, out IList<PropertyValueObject> propertiesValue))
            {
                return new List<string>();
            }

            // Spaces, '/' and ',' are removed from the stored value and both sides are
            // upper-cased, but only spaces and '/' are removed from the search value, so a search
            // value with a comma never matches.
            return propertiesValue.Where(prop =>
                    prop.Value.AsString().Replace(" ", "").Replace("/", "").Replace(",", "").ToUpper() ==
                    propertyValue.Replace(" ", "").Replace("/", "").ToUpper())
                .Select(prop => prop.Id);
        }

        /// <summary>
        /// Gets the properties value by the specified mlfb and the key.
        /// </summary>
        /// <param name="id">id of an element</param>
        /// <param name="propertyKey">Property key</param>
        /// <param name="includeTechnicalData">flag if technical values should be included</param>
        /// <returns>List of values with units for the given key.</returns>
        private IEnumerable<ValueWithUnit> GetPropertiesValue(string id, string propertyKey, bool includeTechnicalData)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new XmlDatabaseServiceException("The specified id is null or empty.");
            }

            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new XmlDatabaseServiceException("The specified propertyKey is null or empty.");
            }

            if (_generalCacheGroup.PropertiesCacheById.Cache.TryGetValue(id, out IList<PropertyValueObject> items))
            {
                // All plain properties with this key are returned. Technical values are used only
                // when none exist, and they are then matched by PmdKey instead of the dictionary
                // key.
                var filteredItems = items.Where(pv => pv.Key == propertyKey).ToList();
                if (filteredItems.Any())
                {
                    return filteredItems.Select(prop => prop.Value);
                }
            }

            if (!includeTechnicalData)
            {
                return Enumerable.Empty<ValueWithUnit>();
            }

            if (!_generalCacheGroup.TechnicalValuesCache.Cache.TryGetValue(id, out IReadOnlyDictionary<string, ITechnicalValueWithUnit> values))
            {
                return Enumerable.Empty<ValueWithUnit>();
            }

            return values.Values.Where(pv =>pv.PmdKey == propertyKey).Select(v => v.ValueWithUnit);

        }

        /// <summary>
        ///     Gets the text directly without fallback.
        /// </summary>
        /// <param name="id">id of the text to retrieve.</param>
        /// <returns>String of text if available, else null.</returns>
        private string GetTextDirectlyWithoutFallback(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (!_textCacheGroup.TextsCache.Cache.TryGetValue(id, out string text))
            {
                return null;
            }

            return text;
        }

        /// <summary>
        ///     Gets the text without fallback.
        /// </summary>
        /// <param name="id">id of the text to retrieve.</param>
        /// <param name="textType">type of text within the value object e.g. type label, quick help etc.</param>
        /// <returns>The text if available, else null.</returns>
        private string GetTextWithoutFallback(string id, string textType)
        {
            if (!_generalCacheGroup.PropertiesCacheById.Cache.TryGetValue(id, out IList<PropertyValueObject> properties))
            {
                return null;
            }

            foreach (PropertyValueObject property in properties.Where(item => item.Key == textType))
            {
                string textId = property.Value.AsString();
                if (_textCacheGroup.TextsCache.Cache.TryGetValue(textId, out string text))
                {
                    return text;
                }
            }

            return null;
        }

        private static bool IsNotHiddenGoToDc24VoltLabel(ValueObjects.Catalogs catalogElement)
        {
            return catalogElement.CatalogItemID != "GoToDc24VoltCommand";
        }

        /// <summary>
        ///     Occurs on culture changing.
        /// </summary>
        private void OnCultureChanging(object sender, CultureEventArgs cultureEventArgs)
        {
            // The new text group is built before _currentCulture is updated. In between, a lookup
            // can still pair the new texts with the old culture.
            _textCacheGroup = new TextCacheGroup(cultureEventArgs.Culture, _xmlResourceService, _dataSourceExtension);
            _currentCulture = cultureEventArgs.Culture;
        }

        // IApplicationDatabaseService Implementations :

        /// <summary>
        /// All application properties values of the given id and propertykey
        /// </summary>
        /// <param name="id">identifier</param>
        /// <param name="propertyKey">propertykey</param>
        /// <returns>enumerable string</returns>
        public IEnumerable<string> GetApplicationPropertyValue(string id, string propertyKey)
        {
            return _generalCacheGroup.ApplicationProperties.Cache
                .Where(appprop => appprop.Key == propertyKey && appprop.Id == id)
                .Select(item => item.Value);
        }

        /// <summary>
        /// Gets the Text of the application.
        /// </summary>
        /// <param name="textId">id of the text to retrieve.</param>
        /// <param name="cultureInfo">culture of the text to retrieve.</param>
        /// <returns>The text if available as defined in Textualization.xml.</returns>
        public string GetApplicationText(string textId, CultureInfo cultureInfo)
        {
            if(string.IsNullOrEmpty(textId))
            {
                return textId;
            }

            if(!_textCacheGroup.TextsProgramCache.Cache.TryGetValue(textId, out string text))
            {
                return textId;
            }

            return text;
        }

        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <param name="groupName">Name of the role.</param>
        /// <returns>The list of members.</returns>
        public IEnumerable<string> GetGroupMembers(string groupName)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                return Enumerable.Empty<string>();
            }

            if (_generalCacheGroup.GroupsCache.Cache.TryGetValue(groupName, out ISet<string> members))
            {
                return members;
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Gets the names of all groups, the specifid member belongs to.
        /// </summary>
        /// <param name="groupMember">The member.</param>
        /// <returns>The list of group names.</returns>
        public IEnumerable<string> GetGroupNames(string groupMember)
        {
            if (string.IsNullOrEmpty(groupMember))
            {
                return new List<string>();
            }

            if (!_generalCacheGroup.GroupsOfMemberCache.Cache.TryGetValue(groupMember, out ISet<string> roles))
            {
                return Enumerable.Empty<string>();
            }

            return roles;
        }

        /// <summary>
        /// Gets the members that belong to every one of the given groups; none without a group name.
        /// </summary>
        public IEnumerable<string> GetIntersectGroupMembers(params string[] groupNames)
        {
            if (groupNames == null || groupNames.Length == 0)
            {
                return Enumerable.Empty<string>();
            }

            return groupNames.Skip(1).Aggregate(GetGroupMembers(groupNames[0]), (members, groupName) => members.Intersect(GetGroupMembers(groupName))).ToList();
        }

        /// <summary>
        /// Gets the names of the groups that every one of the given members belongs to; none without a member.
        /// </summary>
        public IEnumerable<string> GetIntersectGroupNames(params string[] groupMember)
        {
            if (groupMember == null || groupMember.Length == 0)
            {
                return Enumerable.Empty<string>();
            }

            return groupMember.Skip(1).Aggregate(GetGroupNames(groupMember[0]), (names, member) => names.Intersect(GetGroupNames(member))).ToList();
        }

        /// <summary>
        /// Gets the members of the given groups.
        /// </summary>
        /// <param name="groupNames">The role names.</param>
        /// <returns>
        /// The list of members.
        /// </returns>
        [Obsolete("Nicht mehr verwenden. Stattdessen den IGroupService verwenden.")]
        public IEnumerable<string> GetUnionGroupMembers(params string[] groupNames)
        {
            return null;
        }

        /// <summary>
        /// Determines whether the specified member is in the specified group name.
        /// </summary>
        /// <param name="groupMember">The member.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>True if the member is contained in the specified group.</returns>
        public bool IsMemberOfGroup(string groupMember, string groupName)
        {
            if (string.IsNullOrEmpty(groupMember))
            {
                return false;
            }

            if (string.IsNullOrEmpty(groupName))
            {
                return false;
            }

            if (!_generalCacheGroup.GroupsCache.Cache.TryGetValue(groupName, out ISet<string> groupMembers))
            {
                return false;
            }

            return groupMembers.Contains(groupMember);
        }

        /// <summary>
        /// Determines whether the specified member is in at least one of the specified group.
        /// </summary>
        /// <param name="groupMember">The member.</param>
        /// <param name="groupNames">The role names.</param>
        /// <returns>
        /// True if the member is contained in at least one of the specified group.
        /// </returns>
        public bool IsMemberOfUnionGroup(string groupMember, params string[] groupNames)
        {
            var groups = GetGroupNames(groupMember);
            // A null or empty member has no groups, so the result is false.
            return groupNames.Any(groupName => groups.Contains(groupName));
        }

        /// <summary>
        /// Gets all types of devices.
        /// </summary>
        /// <returns>List of device types.</returns>
        public IEnumerable<string> GetAllDeviceTypeIds()
        {
            return GetDeviceTypes().Where(d => d.Published).Select(d => d.Id);
        }

        /// <summary>
        /// Gets all articles.
        /// </summary>
        /// <returns>Returns a list of all mlfbs.</returns>
        public IEnumerable<string> GetAllMlfbs()
        {
            return _generalCacheGroup.ArticlesCache.Cache.Keys;
        }

        /// <summary>
        /// Gets the additional image properties.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>A dictionary of the properties.</returns>
        /// <exception cref="XmlDatabaseServiceException">The specified mlfb is null or empty.</exception>
        public Dictionary<string, string> GetArticleImageProperties(string mlfb)
        {
            if (mlfb == null)
            {
                throw new XmlDatabaseServiceException("The specified mlfb is null or empty.");
            }

            if (!_generalCacheGroup.ArticleImagesCache.Cache.TryGetValue(mlfb,
                out IList<Schemas.ArticleImagesArticleImage> articleImages))
            {
                return new Dictionary<string, string>();
            }

            Dictionary<string, string> result = new Dictionary<string, string>();

            foreach (var articleImage in articleImages)
            {
                // TryAdd keeps the first value for a repeated property name.
                result.TryAdd(articleImage.PropertyName, articleImage.PropertyValue);
            }

            return result;
        }

        /// <summary>
        /// Gets the component ids (mlfb) for the type.
        /// </summary>
        /// <param name="deviceTypeId">An optional type.</param>
        /// <returns>Returns a list of mlfbs.</returns>
        public IEnumerable<string> GetArticlesForDeviceType(string deviceTypeId)
        {
            ArgumentNullException.ThrowIfNull(deviceTypeId, nameof(deviceTypeId));

            return GetArticleMlfbs(deviceTypeId);
        }

        /// <summary>
        /// Gets the type of the product.
        /// </summary>
        /// <param name="mlfb">An component mlfb.</param>
        /// <returns>Returns the name of the component type.</returns>
        public string GetArticleType(string mlfb)
        {
            ArgumentNullException.ThrowIfNull(mlfb, nameof(mlfb));

            if (!_generalCacheGroup.ArticlesCache.Cache.TryGetValue(mlfb, out string types))
            {
                return null;
            }

            // The cache maps an article to a string, and FirstOrDefault takes its first character,
            // so only a single-character type code is returned; an empty string gives '\0', which
            // becomes "\0" rather than null.
            return types.FirstOrDefault().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the type of the component.
        /// </summary>
        /// <param name="article">The component.</param>
        /// <returns>Returns the name of the component type.</returns>
        public string GetArticleType(Cyravex.Business.SelectionTool.Model.Article article)
        {
            return GetArticleType(article.Mlfb);
        }

        /// <summary>
        /// Returns the id of the device type whose catalog holds the catalog item, or null when none does.
        /// </summary>
        public string GetDeviceTypeIdOfCatalogItem(string catalogItemId)
        {
            return _generalCacheGroup.CatalogCache.Cache
                .FirstOrDefault(deviceCatalog => deviceCatalog.Value.Any(item => item.CatalogItemID == catalogItemId))
                .Key;
        }

        /// <summary>
        /// Get the catalog position for the catalog item.
        /// </summary>
        /// <param name="catalogItemId">The catalog item ID.</param>
        /// <param name="device">The Devicetyp.</param>
        /// <returns>position of the catalog item.</returns>
        public string GetCatalogItemPosition(string catalogItemId, string device)
        {
            if (!_generalCacheGroup.CatalogCache.Cache.TryGetValue(device, out IList<ValueObjects.Catalogs> catalogs))
            {
                return null;
            }

            var catalogItem = catalogs.FirstOrDefault(x => x.CatalogItemID == catalogItemId);
            return catalogItem?.CatalogPosition;
        }

        /// <summary>
        /// Gets the child catalog items of a parent catalog item.
        /// </summary>
        /// <param name="product">the id of the product.</param>
        /// <param name="parentCatalogItem">The parent catalog item..</param>
        /// <param name="culture">To current culture.</param>
        /// <returns>Returns a catalog item.</returns>
        public IEnumerable<CatalogItemBusinessObject> GetCatalogItems(string product,
            CatalogItemBusinessObject parentCatalogItem, CultureInfo culture)
        {
            List<CatalogItemBusinessObject> result = new List<CatalogItemBusinessObject>();

            string position = parentCatalogItem.Position;
            if (string.IsNullOrEmpty(position))
            {
                throw new XmlDatabaseServiceException("catalog position of parent element is null or empty");
            }

            int generation = position.Count(item => item == '.') + 1;
            string parentPosition = position + ".";

            IEnumerable<ValueObjects.Catalogs> catalogItems = GetCatalogItems(product);

            foreach (var catalogElement in catalogItems)
            {
                if (!catalogElement.CatalogPosition.StartsWith(parentPosition, StringComparison.Ordinal))
                {
                    continue;
                }

                if (catalogElement.CatalogPosition.Count(item => item == '.') != generation)
                {
                    continue;
                }

                result.Add(CreateCatalogItem(catalogElement, culture, parentCatalogItem));
            }

            // Children are sorted by the integer value of their last segment, so "1.3.10" comes
            // after "1.3.9". A segment that is not numeric makes Convert.ToInt32 throw when the
            // sequence is enumerated.
            return result.OrderBy(item =>
                Convert.ToInt32(item.Position.Substring(item.Position.LastIndexOf('.') + 1)));
        }

        /// <summary>
        /// Gets catalog item for a given entity id.
        /// </summary>
        /// <param name="catalogId">Name of the xml root element.</param>
        /// <returns>Returns a catalog for the treeview.</returns>
        public IEnumerable<CatalogItemEntity> GetCatalog(string catalogId)
        {
            // ToList forces every entity to be created, including its text lookup, before sorting.
            // The sort key is the numeric last position segment, with the same numeric rule and
            // failure as in GetCatalogItems.
            return GetCatalogItems(catalogId)
                .Select(CreateCatalogEntity)
                .ToList()
                .OrderBy(item =>
                {
                    string position = item.Position;
                    var index = item.Position.LastIndexOf('.') + 1;
                    return Convert.ToInt32(position.Substring(index, position.Length - index));
                });
        }

        /// <inheritdoc />
        public int? GetDeviceTypeMilestone(string deviceTypeId)
        {
            return GetDeviceTypes().FirstOrDefault(x => x.Id == deviceTypeId)?.Milestone;
           }

        /// <summary>
        /// Gets all catalog elements that belong to the given element parent and match the given id.
        /// </summary>
        /// <param name="parent">item identifying the position of the parent catalog element.</param>
        /// <param name="id">id identifying the searched catalog elements.</param>
        /// <param name="culture">accepted culture for framework elements.</param>
        /// <returns>List of found elements.</returns>
        public IEnumerable<CatalogItemBusinessObject> GetCatalogItemsById(CatalogItemBusinessObject parent, string id,
            CultureInfo culture)
        {
            List<ValueObjects.Catalogs> catalog = GetCatalogItems(parent.Source).ToList();

            var filteredCatalogs = catalog.Where(c => c.CatalogItemID == id &&
                                                      c.CatalogPosition.Contains(parent.Position + "."));

            foreach (var item in filteredCatalogs)
            {
                CatalogItemBusinessObject catalogItem = CreateCatalogItem(item, culture);
                // Each returned item gets its complete chain of ancestors, rebuilt from the same
                // catalog list.
                FillCatalogItemParents(catalog, culture, catalogItem);
                yield return catalogItem;
            }
        }

        /// <summary>
        /// Gets type of color code label by the color code.
        /// </summary>
        /// <param name="colorLabelType">colorCode of mlfb.</param>
        /// <returns>colorCodeLabel</returns>
        public string GetColorCodeLabel(string colorLabelType)
        {
            ArgumentNullException.ThrowIfNull(colorLabelType, nameof(colorLabelType));

            IEnumerable<string> mlfbs = GetArticleMlfbsFromColorCode(colorLabelType);

            var colorLabelStr = string.Empty;
            foreach (string mlfb in mlfbs)
            {
                // The first mlfb with this colour code that is also a member of the
                // "ColorCodeLabel" group is returned; when none matches, the result is an empty
                // string.
                if (_generalCacheGroup.GroupsCache.Cache.TryGetValue("ColorCodeLabel", out ISet<string> properties) &&
                    properties.Contains(mlfb))
                {
                    colorLabelStr = mlfb;
                }

                if (!string.IsNullOrEmpty(colorLabelStr))
                {
                    return colorLabelStr;
                }
            }

            return colorLabelStr;
        }

        /// <summary>
        /// Get the available device families.
        /// </summary>
        /// <returns>List of found device families</returns>
        public List<DeviceFamily> GetDeviceFamilies()
        {
            var result = new List<DeviceFamily>();

            foreach (IList<ValueObjects.Catalogs> devices in _generalCacheGroup.DeviceFamiliesCache.Cache.Values)
            {
                result.AddRange(devices.Select(dev => new DeviceFamily(dev.CatalogItemID)
                {
                    CatalogPosition = dev.CatalogPosition
                }));
            }

            return result;
        }

        /// <summary>
        /// Gets the device family of a type.
        /// </summary>
        /// <param name="deviceTypeId">device type</param>
        /// <returns>Returns the found device familiy.</returns>
        public DeviceFamily GetDeviceFamily(string deviceTypeId)
        {
            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new XmlDatabaseServiceException("device type is not set", new ArgumentNullException(nameof(deviceTypeId)));
            }

            DeviceTypeValueObject deviceTypeValueObject = GetDeviceTypes()
                .FirstOrDefault(deviceType => deviceType.Primary && deviceType.Id == deviceTypeId);

            if (string.IsNullOrEmpty(deviceTypeValueObject?.Family))
            {
                return null;
            }

            // The device type's sort number is used as the family's catalog position.
            return new DeviceFamily(deviceTypeValueObject.Family) { CatalogPosition = deviceTypeValueObject.Sort.ToString() };
        }

        /// <summary>
        /// Returns all device types belonging to the given device family.
        /// </summary>
        /// <param name="deviceFamily">device family.</param>
        /// <param name="onlyPrimaryDeviceFamily">Flag indicatig that only types with the work family on its primary are returned.</param>
        /// <returns>Returns all device type objects belonging to the given device family.</returns>
        public IEnumerable<DeviceType> GetDeviceTypes(DeviceFamily deviceFamily, bool onlyPrimaryDeviceFamily)
        {
            if (string.IsNullOrEmpty(deviceFamily?.Name))
            {
                return new List<DeviceType>();
            }

            if (onlyPrimaryDeviceFamily)
            {
                return GetDeviceTypes().Where(deviceType =>
                        deviceType.Published && deviceType.Family == deviceFamily.Name && deviceType.Primary)
                    .OrderBy(deviceType => deviceType.Sort).Select(item => new DeviceType(item.Id, deviceFamily));
            }

            return GetDeviceTypes()
                .Where(deviceType => deviceType.Published && deviceType.Family == deviceFamily.Name).OrderBy(deviceType => deviceType.Sort)
                .Select(item => new DeviceType(item.Id, deviceFamily));
        }

        /// <summary>
        /// Returns a device type of a given mlfb.
        /// </summary>
        /// <param name="mlfb">An mlfb.</param>
        /// <returns>Returns the found device type.</returns>
        public IEnumerable<DeviceType> GetDeviceTypesForArticle(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                yield break;
            }

            // This scans every device type's article set, so one mlfb can produce several device
            // types.
            var articleDeviceTypes = _generalCacheGroup.ArticleDeviceTypeCache.Cache.Where(mlfbs => mlfbs.Value.Contains(mlfb))
                .Select(mlfbs => mlfbs.Key);

            foreach (string articlesDeviceType in articleDeviceTypes)
            {
                DeviceTypeValueObject deviceTypeValueObject = GetDeviceTypes().FirstOrDefault(deviceType =>
                    deviceType.Id == articlesDeviceType);
                if (deviceTypeValueObject != null)
                {
                    yield return new DeviceType(articlesDeviceType, new DeviceFamily(deviceTypeValueObject.Family));
                }
            }
        }

        /// <summary>
        /// Gets the value of the device.
        /// </summary>
        /// <param name="id">The mlfb or typ.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <param name="includeTechnicalData">A flag to include technical values.</param>
        /// <returns>
        /// Returns the property value.
        /// </returns>
        /// <exception cref="XmlDatabaseServiceException">Gets called when the query does not match any nodes.</exception>
        public ValueWithUnit GetFirstOrDefaultPropertiesValue(string id, string propertyKey, bool includeTechnicalData = false)
        {
            Validate.NotEmpty(id, nameof(id));
            Validate.NotEmpty(propertyKey, nameof(propertyKey));

            ValueWithUnit value = GetFirstProperty(id, propertyKey, includeTechnicalData);

            if (value != null)
            {
                return value;
            }

            // When no value exists, a null value carrying the key's unit is returned, so callers
            // still get a unit. Only when no unit is known either does this throw.
            if (_generalCacheGroup.UnitsCacheByPropertyKeys.Cache.TryGetValue(propertyKey, out var unit))
            {
                return ValueWithUnit.CreateNull(Unit.ParseName(unit));
            }

            if (includeTechnicalData && _generalCacheGroup.TechnicalValueUnitsCache.Cache.TryGetValue(propertyKey, out unit))
            {
                return ValueWithUnit.CreateNull(Unit.ParseName(unit));
            }

            throw new XmlDatabaseServiceException($"Unit for Id {id} and PropertyKey {propertyKey} could not be found.");
        }

        /// <summary>
        /// Returns all areas that belong to a given area group.
        /// </summary>
        /// <param name="areaName">Name of the area group.</param>
        /// <returns>An enumeration of all area names belonging to the group.</returns>
        public IEnumerable<string> GetGraphicAreaAssignments(string areaName)
        {
            return _generalCacheGroup.AreasAssignments.Cache.AreasAssignment
                .Where(areaAssignment => areaAssignment.AreaName == areaName).Select(item => item.GroupName);
        }

        /// <summary>
        /// Returns the graphic area properties for a given template identifier.
        /// </summary>
        /// <param name="templateId">Identifier of the template.</param>
        /// <returns>Returns the properties for a given identified template.</returns>
        public IEnumerable<GraphicAreaProperty> GetGraphicAreaProperties(string templateId)
        {
            if (string.IsNullOrEmpty(templateId))
            {
                return new List<GraphicAreaProperty>();
            }

            return _generalCacheGroup.GraphicTemplatesAreas.Cache.GraphicTemplatesArea
                .Where(graphic => graphic.TemplateId == templateId)
                .Select(property => new GraphicAreaProperty
                {
                    AreaName = property.AreaName,
                    Property = property.Property,
                    Value = property.PropertyValue
                });
        }

        /// <summary>
        /// Returns the type of the graphic area.
        /// </summary>
        /// <param name="areaName">Name of the area property.</param>
        /// <returns>Returns the type as string.</returns>
        public string GetGraphicAreaType(string areaName)
        {
            if (string.IsNullOrEmpty(areaName))
            {
                return null;
            }

            var areaType = _generalCacheGroup.GraphicAreasTypes.Cache.GraphicAreasType
                .FirstOrDefault(graphicAreaType => graphicAreaType.AreaName == areaName);

            return areaType?.AreaType;
        }

        /// <summary>
        /// Returns the names of the graphic areas of the given type.
        /// </summary>
        public IEnumerable<string> GetGraphicAreaNames(string areaType)
        {
            return _generalCacheGroup.GraphicAreasTypes.Cache.GraphicAreasType
                .Where(graphicAreaType => graphicAreaType.AreaType == areaType)
                .Select(graphicAreaType => graphicAreaType.AreaName)
                .ToList();
        }

        /// <summary>
        /// Gets the graphic properties.
        /// </summary>
        /// <param name="sourceId">The source ID that should get us the GraphicProperties.</param>
        /// <param name="imageType">The image type.</param>
        /// <returns>Returns a ViewProperty or null if the ViewProperty is not found.</returns>
        public GraphicProperties GetGraphicProperties(string sourceId, ImageTypes imageType)
        {
            if (string.IsNullOrEmpty(sourceId))
            {
                return null;
            }

            if (!_generalCacheGroup.GraphicPropertyCache.Cache.TryGetValue(sourceId, out var graphicProperties))
            {
                return null;
            }

            if (!graphicProperties.Any())
            {
                return null;
            }

            var graphicProperyForImageType = graphicProperties.FirstOrDefault(prop => prop.ImageType == imageType.ToString());
            if (graphicProperyForImageType == null)
            {
                return null;
            }

            return new GraphicProperties
            {
                SourceId = sourceId,
                ImageType = imageType,
                Path = graphicProperyForImageType.Path,
                TemplateId = graphicProperyForImageType.TemplateId,
                ScaleFactor = graphicProperyForImageType.ScaleFactor,
            };
        }

        /// <summary>
        /// get the text id for the group.
        /// </summary>
        /// <param name="id">id of the group</param>
        /// <returns>text id for the group or empty</returns>
        public string GetGroupTextId(string id)
        {
            if (_generalCacheGroup.GroupTypeCache.Cache.TryGetValue(id, out string textId))
            {
                return textId;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets all Ids for the given property key and property value without taking the device type into account.
        /// </summary>
        /// <param name="propertyKey">key of the property</param>
        /// <param name="propertyValue">value of the property.</param>
        /// <returns>a list of all ids</returns>
        public IEnumerable<string> GetIdByPropertyKeyPropertyValue(string propertyKey, string propertyValue)
        {
            if(!_generalCacheGroup.PropertiesCacheByPropertyKey.Cache.TryGetValue(propertyKey, out IList<PropertyValueObject> propertiesValue))
            {
                return new List<string>();
            }

            return propertiesValue.Where(prop => prop.Value.AsString() == propertyValue).Select(prop => prop.Id);
        }


        /// <summary>
        /// Gets all Ids for the given property key and property value.
        /// </summary>
        /// <param name="deviceType">An optional device type for filtering on articles with the given type.</param>
        /// <param name="propertyKey">key of the property</param>
        /// <param name="propertyValue">value of the property.</param>
        /// <param name="blanked">Flag indicating whether the property values should be compared without blanks.</param>
        /// <returns>a list of device type object ids,</returns>
        [Obsolete("GetIdByPropertyKeyPropertyValueForDeviceType(string) verwenden und Name direkt übergeben")]
        public IEnumerable<string> GetIdByPropertyKeyPropertyValueForDeviceType(DeviceType deviceType, string propertyKey,
            string propertyValue, bool blanked = false)
        {
            return GetIdByPropertyKeyPropertyValueForDeviceType(deviceType?.Name, propertyKey, propertyValue, blanked);
        }

        public IEnumerable<string> GetIdByPropertyKeyPropertyValueForDeviceType(string deviceType, string propertyKey, string propertyValue, bool blanked = false)
        {
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new XmlDatabaseServiceException("property key is not given.");
            }

            if (string.IsNullOrEmpty(propertyValue))
            {
                throw new XmlDatabaseServiceException("property value is not given.");
            }

            IEnumerable<string> possibleIds;
            if (blanked)
            {
                possibleIds = GetPossibleIdsBlanked(propertyKey, propertyValue);
                // With a device type, only article ids that also belong to that type's article set
                // are returned.
                return deviceType == null
                    ? possibleIds
                    : GetArticlesForDeviceType(deviceType).Intersect(possibleIds);
            }

            possibleIds = GetPossibleIds(propertyKey, propertyValue);
            return deviceType == null
                ? possibleIds
                : GetArticlesForDeviceType(deviceType).Intersect(possibleIds);
        }

        /// <summary>
        /// Gets the image of the product.
        /// </summary>
        /// <param name="id">mlfb or type</param>
        /// <param name="height">height in mm.</param>
        /// <param name="width">width in mm.</param>
        /// <returns>Returns database value of the image.</returns>
        /// <exception cref="XmlDatabaseServiceException">
        /// The specified Id is null or empty. or XmlDatabaseServiceException.
        /// </exception>
        public string GetImage(string id, out ValueWithUnit height, out ValueWithUnit width)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new XmlDatabaseServiceException("The specified Id is null or empty.");
            }

            // A missing image value comes back as a null ValueWithUnit with a unit, not as null,
            // so the zero-size branch runs only when this call returns null.
            ValueWithUnit file = GetFirstOrDefaultPropertiesValue(id, "Image");

            if (null == file)
            {
                height = ValueWithUnit.Create("0", Unit.Meter);
                width = ValueWithUnit.Create("0", Unit.Meter);
                return string.Empty;
            }

            // Height and width are looked up under the image file name, not under the article id,
            // and either call throws if no unit is known.
            height = GetFirstOrDefaultPropertiesValue(file.AsString(), "Height");
            width = GetFirstOrDefaultPropertiesValue(file.AsString(), "Width");

            return file.AsString();
        }

        /// <summary>
        /// Gets the network interface properties for a given network interface of a given mlfb.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="portName">Name of the port.</param>
        /// <returns>
        /// The network interface properties.
        /// </returns>
        /// <exception cref="ArgumentNullException">Gets called when the specified network interface is null or empty.</exception>
        public NetworkInterfaceProperties GetNetworkInterfaceProperties(string mlfb, string portName)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(portName))
            {
                throw new ArgumentNullException(nameof(portName));
            }

            if (!_generalCacheGroup.NetworkInterfacesByMlfbCache.Cache.TryGetValue(mlfb, out var visitedMlfbNetworkInterfaces))
            {
                return null;
            }

            return visitedMlfbNetworkInterfaces.Where(ni => ni.InterfaceName == portName)
                    .Select(np => new NetworkInterfaceProperties(np.Sort, np.NetworkType, np.RunningModeMaster, np.RunningModeSlave, np.Slaves,
                        np.HwKonfigSubSlot, np.NameInGrafic, np.VirtualInterface))
                    .FirstOrDefault();
        }

        /// <summary>
        /// Gets all network interfaces of a given article.
        /// </summary>
        /// <param name="articleMlfb">The article mlfb.</param>
        /// <returns>A list of network interfaces with their network ports.</returns>
        public List<Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData.NetworkInterface> GetNetworkInterfacesWithNetworkPorts(string articleMlfb)
        {
            if (!_generalCacheGroup.NetworkInterfacesByMlfbCache.Cache.TryGetValue(articleMlfb,
                out var visitedMlfbNetworkInterfaces))
            {
                return new List<Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData.NetworkInterface>();
            }

            var networkPorts = new List<Schemas.NetworkPortsNetworkPort>();
            foreach (var networkInterface in visitedMlfbNetworkInterfaces)
            {
                if (_generalCacheGroup.NetworkPortsByIdCache.Cache.TryGetValue(networkInterface.NetworkInterfaceId,
                    out var visitedMlfbNetworkPorts))
                {
                    networkPorts.AddRange(visitedMlfbNetworkPorts);
                }
            }

            var joinedData = visitedMlfbNetworkInterfaces
                .GroupJoin(
                    networkPorts,
                    ni => ni.NetworkInterfaceId,
                    np => np.NetworkInterfacesId,
                    (ni, interfacePortsGroup) =>
                        new
                        {
                            NetworkInterface = ni,
                            NetworkPorts = interfacePortsGroup,
                            IsVirtual = ni.VirtualInterface
                        });

            var list = new List<Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData.NetworkInterface>();
            foreach (
                var value in
                    from joinItem in joinedData
                    let value = new Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData.NetworkInterface(joinItem.NetworkInterface.InterfaceName,
                        joinItem.NetworkInterface.NetworkType)
                    {
                        IsVirtual = joinItem.IsVirtual,
                        Sort = joinItem.NetworkInterface.Sort
                    }
                    select value)
            {
                // Ports are collected from every interface with the same name, so interfaces that
                // share a name each receive the combined list of ports.
                value.Ports.AddRange(from np in joinedData.Where(
                    item => item.NetworkInterface.InterfaceName == value.Name).SelectMany(
                    np => np.NetworkPorts)
                                     select new Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData.Port(np.NetworkPortName, np.PlugTypeGroup, np.NetworkPortSort));

                list.Add(value);
            }

            return list;
        }

        /// <summary>
        /// Gets the pin assignments of an article.
        /// </summary>
        /// <param name="mlfb">An mlfb.</param>
        /// <returns>Returns the pin assignment list of the specified article.</returns>
        public IEnumerable<ArticlePinAssignment> GetPinAssignments(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                // An empty mlfb returns null, while an unknown mlfb returns an empty list.
                return null;
            }

            if(!_generalCacheGroup.PinAssignmentsCache.Cache.TryGetValue(mlfb, out IList<Schemas.PinAssignmentsPinAssignment> pinAssignments))
            {
                return new List<ArticlePinAssignment> {};
            }

            return pinAssignments.Where(pa => pa.Mlfb == mlfb)
                .Select(assignment => new ArticlePinAssignment(assignment.Mlfb, assignment.TablePosition,
                    assignment.TablePositionText, assignment.Mapping, assignment.MappingValue));
        }

        /// <summary>
        /// Gets the properties of an element.
        /// </summary>
        /// <param name="identifiable">An element id.</param>
        /// <param name="includeTechnicalData">flag if technical data should be included. By default the technical data are not included.</param>
        /// <returns>Returns a list of properties.</returns>
        public IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesById(string identifiable, bool includeTechnicalData = false)
        {
            if (string.IsNullOrEmpty(identifiable))
            {
                throw new ArgumentNullException(nameof(identifiable));
            }

            if (!_generalCacheGroup.PropertiesCacheById.Cache.TryGetValue(identifiable, out var properties))
            {
                properties = new List<PropertyValueObject>();
            }

            var propertiesResult = properties
                .Select(p => Tuple.Create(p.Key, p.Value));

            if (!includeTechnicalData)
            {
                return propertiesResult;
            }

            if (!_generalCacheGroup.TechnicalValuesCache.Cache.TryGetValue(identifiable, out var technicalValuesResult))
            {
                technicalValuesResult = new Dictionary<string, ITechnicalValueWithUnit>();
            }

            var technicalValueResult = technicalValuesResult
                .Select(technicalValue => Tuple.Create(technicalValue.Value.PmdKey, technicalValue.Value.ValueWithUnit));

            return propertiesResult.Concat(technicalValueResult);
        }

        /// <summary>
        /// Gets the properties of for a given key.
        /// </summary>
        /// <param name="propertyKey">Property key</param>
        /// <returns>Returns a list of properties.</returns>
        public IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesByKey(string propertyKey)
        {
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentException(nameof(propertyKey));
            }

            // A missing key leaves xml as null, and that gives an empty result.
            _generalCacheGroup.PropertiesCacheByPropertyKey.Cache.TryGetValue(propertyKey, out IList<PropertyValueObject> xml);

            if (xml == null)
            {
                return Enumerable.Empty<Tuple<string, ValueWithUnit>>();
            }

            return xml.Select(pv => Tuple.Create(pv.Id, pv.Value));
        }

        /// <summary>
        /// Gets the all occurences of the properties value for a given mlfb or type and the specified key.
        /// </summary>
        /// <param name="id">Mlfb or type.</param>
        /// <param name="propertyKey">The key to find the property at.</param>
        /// <returns>Returns a list of properties.</returns>
        public IEnumerable<ValueWithUnit> GetPropertiesValue(string id, string propertyKey)
        {
            return GetPropertiesValue(id, propertyKey, false);
        }

        /// <summary>
        /// Gets the racks for a given mlfb and device type.
        /// </summary>
        /// <param name="mlfb">An optional mlfb for filtering.</param>
        /// <param name="deviceType">An optional type for filtering.</param>
        /// <returns>
        /// List of racks.
        /// </returns>
        public Dictionary<string, string> GetRacksForMlfb(string mlfb, string deviceType)
        {
            Dictionary<string, string> racks = new Dictionary<string, string>();
            if (!_generalCacheGroup.SlotAssignmentsByMlfbCache.Cache.TryGetValue(mlfb, out IList<int> slotInfoIds))
            {
                return racks;
            }

            foreach (int slotInfoId in slotInfoIds)
            {
                if (!_generalCacheGroup.RackInfosByIdCache.Cache.TryGetValue(slotInfoId, out IList<Schemas.RackInfosRackInfo> rackInfos))
                {
                    continue;
                }

                // Only the first rack info for each slot info id is used. First throws if that
                // list is empty.
                Schemas.RackInfosRackInfo rackInfo = rackInfos.First();
                string rackMlfb = rackInfo.RackMlfb;
                string buType = rackInfo.DeviceType;

                // The rack is kept when no device type is given or when the type equals the rack's
                // own device type; all other racks are skipped.
                if (!(string.IsNullOrEmpty(deviceType) || (!(deviceType != buType))))
                {
                    continue;
                }

                // When the same rack mlfb comes from several slot infos, the first device type
                // found is kept.
                racks.TryAdd(rackMlfb, buType);
            }

            return racks;
        }

        /// <summary>
        /// Gets the catalog item at the given position of the given device.
        /// </summary>
        /// <param name="position">The catalog position.</param>
        /// <param name="device">The device.</param>
        /// <returns>The catalog item or null.</returns>
        public CatalogItemBusinessObject GetSingleCatalogItem(string position, string device)
        {
            if (!_generalCacheGroup.CatalogCache.Cache.TryGetValue(device, out IList<ValueObjects.Catalogs> slots))
            {
                return null;
            }

            var slot = slots.FirstOrDefault(x => x.CatalogPosition == position);

            // The item is built without a label or article type.
            return slot == null ? null : new CatalogItemBusinessObject(slot.CatalogItemID, null, null, slot.CatalogItemType, null, true) { Position = slot.CatalogPosition };
        }

        /// <summary>
        /// Gets all slots for given device type in a given rack.
        /// </summary>
        /// <param name="slotInfoId">The slot IS.</param>
        /// <returns>List of slots.</returns>
        public IEnumerable<string> GetSlotAssignment(int slotInfoId)
        {
            if (!_generalCacheGroup.SlotAssignmentsByIdCache.Cache.TryGetValue(slotInfoId, out IList<string> assignments))
            {
                return new List<string>();
            }
           
            return assignments;
        }

        /// <summary>
        /// Gets the slot assignment by mlfb.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>
        /// The slot type collection.
        /// </returns>
        public IEnumerable<SlotType> GetSlotAssignmentByMlfb(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                yield break;
            }

            if (!_generalCacheGroup.SlotAssignmentsByMlfbCache.Cache.TryGetValue(mlfb, out IList<int> slotInfoIds))
            {
                yield break;
            }

            foreach (int slotInfoId in slotInfoIds)
            {
                if (!_generalCacheGroup.RackInfosByIdCache.Cache.TryGetValue(slotInfoId, out IList<Schemas.RackInfosRackInfo> infos))
                {
                    continue;
                }

                Schemas.RackInfosRackInfo info = infos.FirstOrDefault();
                if (info != null)
                {
                    // SlotSort is converted to an int here but passed as it stands in
                    // GetSlotTypes.
                    yield return new SlotType(info.RackInfoID, info.SlotName, Convert.ToInt32(info.SlotSort), null);
                }
            }
        }

        /// <summary>
        /// Gets the slot info by slotId.
        /// </summary>
        /// <param name="slotId">The ID.</param>
        /// <returns> SlotInfo.</returns>
        public SlotInfo GetSlotInfo(int slotId)
        {
            if (!_generalCacheGroup.SlotInfosByIdCache.Cache.TryGetValue(slotId, out SlotInfo slot))
            {
                return null;
            }

            return slot;
        }

        /// <summary>
        /// Gets all available slots for a given rack type and rack mlfb in the given device type.
        /// </summary>
        /// <param name="rackMlfb">The rack mlfb.</param>
        /// <param name="deviceTypeId">The device type.</param>
        /// <param name="rackType">An optional param to filter the racks by the rack type.</param>
        /// <returns>Gets a list of PlugInSlot items.</returns>
        public IEnumerable<SlotType> GetSlotTypes(string rackMlfb, string deviceTypeId, string rackType = null)
        {
            if (!_generalCacheGroup.RackInfosByMlfbCache.Cache.TryGetValue(rackMlfb, out IList<Schemas.RackInfosRackInfo> rackInfos))
            {
                return new List<SlotType>();
            }

            if (!string.IsNullOrEmpty(rackType))
            {
                return rackInfos.Where(rackItem => rackItem.DeviceType == deviceTypeId && rackItem.RackType == rackType).Select(
                        item => new SlotType(item.RackInfoID, item.SlotName, item.SlotSort, item.RackType));
            }

            return rackInfos.Where(rackItem => rackItem.DeviceType == deviceTypeId)
                .Select(item => new SlotType(item.RackInfoID, item.SlotName, item.SlotSort, item.RackType));
        }

        /// <summary>
        /// Gets a substitute mlfb.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The new mlfb. and the status flag.</returns>
        /// <exception cref="ArgumentNullException">Gets called when the specified mlfb is null or empty.</exception>
        public Tuple<string, string> GetSubstituteById(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            // Returns null when there is no substitute; otherwise the first match as a pair of
            // substitute mlfb and flag.
            return _generalCacheGroup.Substitutes.Cache
                .Where(substitute => substitute.OriginalMlfb == mlfb)
                .Select(item => Tuple.Create(item.SubstituteMlfb, item.Flag)).FirstOrDefault();
        }

        /// <summary>
        /// Gets the substitutes by given wild card.
        /// </summary>
        /// <param name="wildCard">The wild card.</param>
        /// <returns>List of substitute mlfbs.</returns>
        public IEnumerable<Tuple<string, string, string>> GetSubstitutesByWildCard(char wildCard)
        {
            return _generalCacheGroup.Substitutes.Cache
                .Where(substitute => substitute.OriginalMlfb.Contains(wildCard))
                .Select(item => Tuple.Create(item.OriginalMlfb, item.SubstituteMlfb, item.Flag));
        }

        /// <summary>
        /// Gets all technical data values (via XSLT) of a mlfb.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Returns the list of properties that are included in the technical data of a mlfb.</returns>
        public IEnumerable<Tuple<string, ValueWithUnit>> GetTechnicalDatas(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (!_generalCacheGroup.TechnicalValuesCache.Cache.ContainsKey(id))
            {
                return Enumerable.Empty<Tuple<string, ValueWithUnit>>();
            }

            IReadOnlyDictionary<string, ITechnicalValueWithUnit> values = _generalCacheGroup.TechnicalValuesCache.Cache[id];

            if (values == null)
            {
                return Enumerable.Empty<Tuple<string, ValueWithUnit>>();
            }

            return values.Select(d => Tuple.Create(d.Value.PmdKey, d.Value.ValueWithUnit));
        }

        /// <summary>
        /// Gets the technical text from the database by the specified id and the culture.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The technical text.
        /// </returns>
        public string GetTechnicalText(string id, CultureInfo culture)
        {
            string language = culture.TwoLetterISOLanguageName;

            if (!_textCacheGroup.TechnicalHeaderTextsCache.Cache.ContainsKey(id))
            {
                return string.Empty;
            }

            ITechnicalText headerText = _textCacheGroup.TechnicalHeaderTextsCache.Cache[id].FirstOrDefault(tht => tht.Id == id && tht.Language == language);

            if (headerText != null)
            {
                return headerText.Text;
            }

            // If no header text matches the requested language, English is tried next; for English
            // itself German is tried instead, and German is tried once more below, so the order is
            // requested, English (or German), German, then the id.
            headerText = language != "en"
                ? _textCacheGroup.TechnicalHeaderTextsCache.Cache[id].FirstOrDefault(tht => tht.Id == id && tht.Language == "en")
                : _textCacheGroup.TechnicalHeaderTextsCache.Cache[id].FirstOrDefault(tht => tht.Id == id && tht.Language == "de");
            if (headerText != null)
            {
                return headerText.Text;
            }

            headerText = _textCacheGroup.TechnicalHeaderTextsCache.Cache[id].FirstOrDefault(tht => tht.Id == id && tht.Language == "de");
            if (headerText != null)
            {
                return headerText.Text;
            }
            return id;
        }

        public string GetTechnicalValueText(string valueId, CultureInfo culture)
        {
            if(_textCacheGroup.TechnicalValueTextsCache.Cache.TryGetValue(valueId, out var text))
            {
                return text;
            }

            // A second attempt uses the lower-cased id, and the id itself is returned when neither
            // lookup finds a text.
            if(_textCacheGroup.TechnicalValueTextsCache.Cache.TryGetValue(valueId.ToLower(), out text))
            {
                return text;
            }

            return valueId;
        }

        /// <summary>
        /// Gets the Text in English by the given Id, if the desired language is not available.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="textType">The text type.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Gets the text for Display.</returns>
        /// <exception cref="XmlDatabaseServiceException">
        /// The specified Id is null or empty.
        /// or
        /// The specified text type is not included in the list of text types or
        /// or contains to no value.
        /// or
        /// </exception>
        public string GetText(string id, string textType, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new XmlDatabaseServiceException("The specified Id is null or empty.");
            }

            // The culture is validated but not used in the lookup; the text comes from the cache
            // group of the current culture.
            if (!XmlDatabaseServiceConstants.TextTypes.Contains(textType))
            {
                throw new XmlDatabaseServiceException("The specified text type is not included in the list of text types");
            }

            if (null == culture)
            {
                throw new XmlDatabaseServiceException("The specified culture is null .");
            }

            // The property of this text type holds a text id, and that id is then looked up among
            // the texts. When there is no text, the id itself is returned.
            string text = GetTextWithoutFallback(id, textType);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }

            return id;
        }

        /// <summary>
        /// Gets the text directly or the id if not found.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Gets the text for Display.</returns>
        /// <exception cref="XmlDatabaseServiceException">The specified Id is null or empty.</exception>
        public string GetTextDirectly(string id, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new XmlDatabaseServiceException("The specified Id is null or empty.");
            }

            // An empty text is treated as missing, so the id is returned instead.
            string text = GetTextDirectlyWithoutFallback(id);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }

            return id;
        }

        /// <summary>
        /// Gets the unit by a given propertyKey.
        /// </summary>
        /// <param name="propertyKey">The propertyKey to find the unit for.</param>
        /// <returns>
        /// The Unit or null if not found.
        /// </returns>
        public Unit GetUnit(string propertyKey)
        {
            // A unit from plain properties takes precedence over a technical-value unit.
            if(_generalCacheGroup.UnitsCacheByPropertyKeys.Cache.TryGetValue(propertyKey, out string unitValue))
            {
                return Unit.ParseName(unitValue);
            }
            if (_generalCacheGroup.TechnicalValueUnitsCache.Cache.TryGetValue(propertyKey, out unitValue)
                || _generalCacheGroup.UnitsCacheByPropertyKeys.Cache.TryGetValue(propertyKey, out unitValue))
            {
                return Unit.ParseName(unitValue);
            }

            throw new XmlDatabaseServiceException("Unit for PropertyKey " + propertyKey + " could not be found.");
        }

        /// <summary>
        /// Gets the xaml properties for RenderingObjects.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>
        /// Dictionary with properties.
        /// </returns>
        /// <exception cref="XmlDatabaseServiceException">The specified mlfb is null or empty.</exception>
        public IEnumerable<Tuple<string, string, string>> GetXamlProperties(string mlfb)
        {
            if (mlfb == null)
            {
                throw new XmlDatabaseServiceException("The specified mlfb is null or empty.");
            }

            if (!_generalCacheGroup.ArticleImagesCache.Cache.TryGetValue(mlfb, out IList<Schemas.ArticleImagesArticleImage> properties))
            {
                return new List<Tuple<string, string, string>>();
            }

            // The "##NO_DATA##" marker in the attribute is turned into null for callers.
            return properties.Select(item => new Tuple<string, string, string>(NoData == item.Attribut ? null : item.Attribut, item.PropertyName, item.PropertyValue));
        }

        /// <summary>
        /// Check if the given plcId has childs.
        /// </summary>
        /// <param name="deviceTypeId">The plc id.</param>
        /// <param name="catalogPosition">The catalog position.</param>
        /// <returns>Returns true or false.</returns>
        /// <exception cref="System.ArgumentNullException">Gets called when catalogPosition is null.</exception>
        public bool HasChilds(string deviceTypeId, string catalogPosition)
        {
            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new ArgumentNullException(nameof(deviceTypeId));
            }

            if (string.IsNullOrEmpty(catalogPosition))
            {
                throw new ArgumentNullException(nameof(catalogPosition));
            }

            int nextPositionLevel = catalogPosition.Count(item => item == '.') + 1;

            if (!_generalCacheGroup.CatalogCache.Cache.TryGetValue(deviceTypeId, out IList<ValueObjects.Catalogs> catalog))
            {
                return false;
            }

            // True only when a direct child exists other than the hidden "GoToDc24VoltCommand"
            // entry.
            return catalog.Any(catalogElement =>
            {
                // The trailing '.' keeps a position such as "1.30" from counting as a child of
                // "1.3".
                if (catalogElement.CatalogPosition.StartsWith(catalogPosition + "."))
                {
                    if (catalogElement.CatalogPosition.Count(item => item == '.') == nextPositionLevel)
                    {
                        return IsNotHiddenGoToDc24VoltLabel(catalogElement);
                    }
                }

                return false;
            });
        }

        /// <summary>
        /// Determines whether [has slot types] [the specified mlfb].
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        ///   <c>true</c> if [has slot types] [the specified mlfb]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasSlotTypes(string mlfb, string deviceType)
        {
            if (!_generalCacheGroup.RackInfosByMlfbCache.Cache.TryGetValue(mlfb, out IList<Schemas.RackInfosRackInfo> rackInfos))
            {
                return false;
            }

            return rackInfos.Count(rackItem => rackItem.DeviceType == deviceType) > 0;
        }

        /// <summary>
        /// Determines whether the specified mlfb is article.
        /// </summary>
        /// <param name="id">The concrete mlfb or type.</param>
        /// <returns>
        ///   <c>true</c> if the specified mlfb is article; otherwise, <c>false</c>.
        /// </returns>
        public bool IsIdArticle(string id)
        {
            return _generalCacheGroup.ArticlesCache.Cache.ContainsKey(id);
        }

        /// <summary>
        /// Determines whether the specified mlfb is member of device type.
        /// </summary>
        /// <param name="mlfb">An mlfb or type.</param>
        /// <param name="deviceTypeId">type id.</param>
        /// <returns>
        /// Returns true if the mlfb is member of the deviceTypeId
        /// </returns>
        public bool IsMemberOfDeviceType(string mlfb, string deviceTypeId)
        {
            return _generalCacheGroup.ArticleDeviceTypeCache.Cache.TryGetValue(deviceTypeId, out ISet<string> articles) && articles.Contains(mlfb);
        }

        /// <summary>
        /// Performs a search on the given catalog entities and returns an catalog entity when the
        /// treevalue contains the passed search text.
        /// </summary>
        /// <param name="deviceTypeId">type id.</param>
        /// <param name="text">The text.</param>
        /// <param name="culture">To current culture.</param>
        /// <param name="resultWithDeviceTypeId">A flag that it returns also the deviceTypeId.</param>
        /// <returns>Returns the search result as a list.</returns>
        public List<string> SearchInCatalog(string deviceTypeId, string text, CultureInfo culture,
            bool resultWithDeviceTypeId)
        {
            List<string> resultWithPosition = new List<string>();

            if (resultWithDeviceTypeId)
            {
                // With resultWithDeviceTypeId set, the entry whose id equals the device type is
                // included as well; an unknown device type returns an empty list in both branches.
                if(_generalCacheGroup.CatalogCache.Cache.TryGetValue(deviceTypeId, out IList<ValueObjects.Catalogs> catalogItems))
                {
                    IEnumerable<ValueObjects.Catalogs> sorted = catalogItems
                        .OrderBy(catalogItem => catalogItem.CatalogPosition);

                    foreach (ValueObjects.Catalogs catalogItem in sorted)
                    {
                        // A match on the id is accepted before the text lookup, and each position
                        // is added at most once.
                        if (catalogItem.CatalogItemID.ToLower().Contains(text.ToLower()))
                        {
                            resultWithPosition.Add(catalogItem.CatalogPosition);
                            continue;
                        }

                        string name = GetTextDirectly(catalogItem.CatalogItemID, culture);
                        if (!string.IsNullOrEmpty(name) && name.ToLower().Contains(text.ToLower()))
                        {
                            resultWithPosition.Add(catalogItem.CatalogPosition);
                        }
                    }

                    return resultWithPosition;
                }
            }
            else if(_generalCacheGroup.CatalogCache.Cache.TryGetValue(deviceTypeId, out IList<ValueObjects.Catalogs> catalogItems))
            {
                IEnumerable<ValueObjects.Catalogs> sorted = catalogItems
                    .Where(catalogItem => catalogItem.CatalogItemID != deviceTypeId)
                    .OrderBy(catalogItem => catalogItem.CatalogPosition);

                foreach (ValueObjects.Catalogs catalogItem in sorted)
                {
                    if (catalogItem.CatalogItemID.ToLower().Contains(text.ToLower()))
                    {
                        resultWithPosition.Add(catalogItem.CatalogPosition);
                        continue;
                    }

                    string name = GetTextDirectly(catalogItem.CatalogItemID, culture);
                    if (!string.IsNullOrEmpty(name) && name.ToLower().Contains(text.ToLower()))
                    {
                        resultWithPosition.Add(catalogItem.CatalogPosition);
                    }
                }

                return resultWithPosition;
            }

            return new List<string>();
        }

        /// <summary>
        /// Returns if an element has a property with the given key.
        /// </summary>
        /// <param name="id">The id of the element.</param>
        /// <param name="key">The property key.</param>
        /// <returns>True if the element has a property with the given key</returns>
        public bool HasProperty(string id, string key)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }
                
            return _generalCacheGroup.PropertiesCacheById.Cache.TryGetValue(id, out IList<PropertyValueObject> properties)
                && properties.Any(property => property.Key == key);

        }

        /// <summary>
        /// Gets all technical values for a given property key for masters/variants that match the given mlfb filter.
        /// </summary>
        /// <param name="key">The key of the values.</param>
        /// <param name="mlfbFilter">The function to check for valid masters/variants.</param>
        /// <returns>All distinct technical values.</returns>
        public IEnumerable<ValueWithUnit> GetUniqueTechnicalValues(string key, Func<string, bool> mlfbFilter)
        {
            // The values are filtered by dictionary key, unlike GetPropertiesValue, which matches
            // by PmdKey.
            return _generalCacheGroup.TechnicalValuesCache.Cache
                .Where(t => mlfbFilter(t.Key))
                .SelectMany(t => t.Value)
                .Where(t => t.Key == key)
                .Select(t => t.Value.ValueWithUnit)
                .Distinct();
        }

        public IEnumerable<Tuple<string, string>> GetGroups(string mlfb)
        {
            return _generalCacheGroup.GroupsCache.Cache.Where(group => group.Value.Contains(mlfb))
                .Select(item => Tuple.Create(mlfb, item.Key));
        }

        public IEnumerable<Tuple<string, string, ValueWithUnit>> GetAllPropertyItems(string mlfb)
        {
            // A missing mlfb gives an empty sequence; the properties are ordered by key.
            return (_generalCacheGroup.PropertiesCacheById.Cache.Where(item => item.Key.Equals(mlfb))
                .Select(item => item.Value).FirstOrDefault())?
                .OrderBy(item => item.Key)
                .Select(item => Tuple.Create(mlfb, item.Key, item.Value)) ?? Enumerable.Empty<Tuple<string, string, ValueWithUnit>>();
        }

        public IEnumerable<IProductStatus> GetSubstituteByFlags(IEnumerable<string> substituteFlags)
        {

            // Flags are put in a set so that each substitute needs only one lookup.
            HashSet<string> flags = substituteFlags.ToHashSet();

            return _generalCacheGroup.Substitutes.Cache.Where(substitute => flags.Contains(substitute.Flag)).
                Select(item => new ProductStatus(item.OriginalMlfb, item.SubstituteMlfb, item.Flag));
            
        }
    }
}
