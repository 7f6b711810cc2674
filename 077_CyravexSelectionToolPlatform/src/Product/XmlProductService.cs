using static Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData;
namespace Cyravex.SelectionTool.Platform.Product
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Cyravex.Base.Globalization;
    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.Plugin;
    using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
    using Cyravex.Base.Services;
    using Cyravex.Base.Services.Resources;
    using Cyravex.Base.SelectionTool.Services;
    using Cyravex.Base.Settings;
    using Cyravex.Base.Text;
    using Cyravex.Business;
    using Cyravex.Business.ProductDefinition.Model.Structure;
    using Cyravex.Business.Services;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Business.SelectionTool.Services.Editions;
    using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
    using Cyravex.Business.ValueObjects;
    using Cyravex.Cache;
    using Cyravex.Business.SelectionTool.Model.ValueObjects;
    using Cyravex.Collections;
    using Cyravex.Graph;
    using Cyravex.Logging;
    using Cyravex.PropertyGrid;
    using Cyravex.SelectionTool.Business.Filters.AccessoryCatalogFilter;
    using Cyravex.SelectionTool.Business.Filters.Catalog;
    using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters;
    using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;
    using Cyravex.SelectionTool.Platform.Data.DatabaseService;
    using Cyravex.SelectionTool.Platform.Data.Provider;
    using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
    using Cyravex.SelectionTool.Platform.Data.XmlService;
    using Cyravex.ServiceLocation;
    using Cyravex.Shared.FeatureFlag;
    using Cyravex.Shared.Units;
    using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

    /// <summary>
    /// This implementation of the <see cref="IProductService"/> can be used to access data in xml format.
    /// </summary>
    public sealed class XmlProductService : IProductService, IBaseProductService
    {
        private const string Supported = "FeatureCompare.Supported";
        private const string FeaturesHeaderId = "FeatureCompare.Features";

        private const string ForeignUrl = "OrderListModern.Info.OverviewText.ForeignUrl";

        /// <summary>
        /// Wildcard used in substitute MLFBs.
        /// </summary>
        private const char MlfbSubstituteWildCard = '.';

        /// <summary>Family and type names of the sketches (text ids "Sketches.Sketch.BaseName", "Sketches.SketchBox.BaseName", ...).</summary>
        private const string SketchesFamilyName = "Sketches";

        private const string SketchTypeName = "Sketch";

        /// <summary>
        /// Data access layer for accessing the product data stored in a database.
        /// </summary>
        private readonly IProductDatabaseService databaseService;

        /// <summary>
        /// Groupservice for checking existing groups.
        /// </summary>
        private readonly IGroupService groupService;

        /// <summary>
        /// Manages resources for miscellaneous language pack entries.
        /// </summary>
        private readonly IImageResourceService imageResourceService;

        /// <summary>
        /// Data access layer for accessing the product data stored in an xml file.
        /// </summary>
        private readonly IXmlService xmlService;

        /// <summary>
        /// The device migration service.
        /// </summary>
        private readonly IDeviceMigrationService deviceMigrationService;

        /// <summary>
        /// The standard 25 mm migration service.
        /// </summary>
        private readonly IStandardTo25MmMigrationService standardTo25MmMigrationService;

        /// <summary>
        /// Service of app and simulation edition.
        /// </summary>
        private readonly IEditionsService editionsService;

        /// <summary>
        /// Service of csv resources.
        /// </summary>
        private readonly ICsvResourceService csvResourceService;

        /// <summary>
        /// Service of non persistent products.
        /// </summary>
        private readonly INonPersistentProductService nonPersistentProductService;

        /// <summary>
        /// Service of locale.
        /// </summary>
        private readonly ILocaleAppComponent localeAppComponent;

        /// <summary>
        /// Path to image folder.
        /// </summary>
        private readonly string imageFolder = "\\data\\Images\\";

        /// <summary>
        /// Links to product managment.
        /// </summary>
        private readonly IProductServiceDataSource dataSource;

        /// <summary>
        /// Core service for accessing content from xml files in the library.
        /// </summary>
        private readonly ILibraryService libraryService;

        /// <summary>
        /// Allows access to loaded plugins.
        /// </summary>
        private readonly IPluginRepository pluginRepository;

        /// <summary>
        /// Analyzer for Plugin device.
        /// </summary>
        private readonly IPluginDeviceAnalyzer pluginDeviceAnalyzer;

        /// <summary>
        /// Service from assembly.
        /// </summary>
        private readonly IAppAssemblyService appAssemblyService;

        /// <summary>
        /// Service of provider.
        /// </summary>
        private readonly IProductDataProvider productDataProvider;

        private readonly IFeatureService featureService;

        /// <summary>
        /// MLFB cache for given <see cref="EditionsFilterMode" />.
        /// </summary>
        private readonly ICache<EditionsFilterMode, HashSet<string>> mlfbsForEditionsCache;

        /// <summary>
        /// Cache for IdentDatat and Datatable.
        /// </summary>
        private readonly ICache<IdentDataTypes, DataTable> identDataCache;

        /// <summary>
        /// Cache for IdentDatat and Datatable without header.
        /// </summary>
        private readonly ICache<IdentDataTypes, DataTable> identDataWithoutHeaderCache = new Cache<IdentDataTypes, DataTable>();

        /// <summary>
        /// singelton service of cache.
        /// </summary>
        private readonly ICacheAppComponent cacheAppComponent;

        /// <summary>
        /// Cache for all IPC TrunkMLFBs.
        /// </summary>
        private readonly List<string> ipcTrunkMlfbs = new List<string>();

        private readonly HashSet<string> _ignoredIds;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlProductService" /> class.
        /// </summary>
        /// <param name="cacheAppComponent">Service of attachment from cache.</param>
        /// <param name="databaseService">Data access layer for accessing the product data stored in a database.</param>
        /// <param name="groupService">Groupservice for checking existing groups.</param>
        /// <param name="imageResourceService">Manages resources for miscellaneous language pack entries.</param>
        /// <param name="xmlService">Data access layer for accessing the product data stored in an xml file.</param>
        /// <param name="deviceMigrationService">The device migration service.</param>
        /// <param name="standardTo25MmMigrationService">The standard to 25 mm migration service.</param>
        /// <param name="editionsService">The editions service.</param>
        /// <param name="csvResourceService">Service of attachment from csv resources.</param>
        /// <param name="nonPersistentProductService">Service of non persistent products.</param>
        /// <param name="localeAppComponent">Calture service localization.</param>
        /// <param name="dataSource">Links to product managment.</param>
        /// <param name="libraryService">Service of the <see cref="ILibraryService"/>.</param>
        /// <param name="xmlResourceService">Service of attachment from xml resources.</param>
        /// <param name="pluginRepository">Service of plugin subsystem.</param>
        /// <param name="pluginDeviceAnalyzer">The analyzer for deciding whether device is plugin or not.</param>
        /// <param name="appAssemblyService">Service of assembly.</param>
        /// <param name="productProviderFactory">The factory for creating siplus data provider.</param>
        public XmlProductService(ICacheAppComponent cacheAppComponent, IProductDatabaseService databaseService, IGroupService groupService, IImageResourceService imageResourceService, IXmlService xmlService, IDeviceMigrationService deviceMigrationService, IStandardTo25MmMigrationService standardTo25MmMigrationService, IEditionsService editionsService, ICsvResourceService csvResourceService, INonPersistentProductService nonPersistentProductService, ILocaleAppComponent localeAppComponent, IProductServiceDataSource dataSource, ILibraryService libraryService, IXmlResourceService xmlResourceService, IPluginRepository pluginRepository, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IAppAssemblyService appAssemblyService, IProductProviderFactory productProviderFactory)
        {
            this.databaseService = databaseService;
            this.groupService = groupService;
            this.imageResourceService = imageResourceService;
            this.xmlService = xmlService;
            this.standardTo25MmMigrationService = standardTo25MmMigrationService;
            this.deviceMigrationService = deviceMigrationService;
            this.editionsService = editionsService;
            this.csvResourceService = csvResourceService;
            this.nonPersistentProductService = nonPersistentProductService;
            this.localeAppComponent = localeAppComponent;
            this.dataSource = dataSource;
            this.libraryService = libraryService;
            this.pluginRepository = pluginRepository;
            this.pluginDeviceAnalyzer = pluginDeviceAnalyzer;

            this.mlfbsForEditionsCache = new Cache<EditionsFilterMode, HashSet<string>>();
            this.identDataCache = new Cache<IdentDataTypes, DataTable>();
            this.cacheAppComponent = cacheAppComponent;
            this.appAssemblyService = appAssemblyService;

            // The SIPLUS provider receives this service, so it must be built after the fields it
            // may use have been assigned.
            this.productDataProvider = productProviderFactory.BuildSiplusDataProvider(this, databaseService, groupService);
            this.featureService = FeatureFlags.Service;
            // Ignored ids are read once here, so later changes to the resource are not seen by
            // this instance.
            var ignoredIdsCache = new IgnoredIdsCache(xmlResourceService, this.featureService, false);
            this._ignoredIds = ignoredIdsCache.Cache;
        }

        /// <summary>
        /// Gets all UniqueTechnicalValues for the given key
        /// </summary>
        /// <param name="key">the technical data key</param>
        /// <param name="mlfbFilter">a filter for MLFBs</param>
        /// <returns>all UniqueTechnicalValues for the given key</returns>
        public IEnumerable<ValueWithUnit> GetUniqueTechnicalValues(string key, Func<string, bool> mlfbFilter) => this.databaseService.GetUniqueTechnicalValues(key, mlfbFilter);

        /// <summary>
        /// Get the possible combinations of device type Id with the identifier slot names for a selected module.
        /// </summary>
        /// <param name="slot">The source <see cref="Slot" />.</param>
        /// <param name="mlfb">The mlfb number of the selected module.</param>
        /// <param name="currentSelectionStatus">Weather the current selection will be taken as suitable or not.</param>
        /// <param name="deviceTypeId">The id of the device type to choose from.</param>
        /// <param name="graph">Solution graph.</param>
        /// <returns>True if the article is allowed, otherwise false.</returns>
        public bool AllowToSelectSlot(Slot slot, string mlfb, bool currentSelectionStatus, string deviceTypeId, ISolutionGraph graph)
        {
            // All four arguments are checked before dispatch, even though some branches do not use
            // them.
            if (null == slot)
            {
                throw new XmlProductServiceException("slot is null.");
            }

            if (mlfb == null)
            {
                throw new XmlProductServiceException("mlfb is null.");
            }

            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new XmlProductServiceException("device type is null or empty.");
            }

            if (graph == null)
            {
                throw new XmlProductServiceException("solutiongraph is null.");
            }

            // Device types are dispatched by exact, case-sensitive id. Any id not listed here
            // throws.
            switch (deviceTypeId)
            {
                case "S7_300":
                case "S7_400":
                case "Sidoor":
                case "S7_1200":
                case "S7_1200_G2":
                case "SentronPac":
                case "LOGO8":
                case "ScalanceX200":
                case "ScalanceX300":
                case "ScalanceX500":
                case "SimocodeProS":
                case "SimocodeProV":
                case "ScalanceXF200":
                case "ScalanceXC200":
                case "ScalanceXC300":
                case "ScalanceXR300":
                case "ScalanceXM400":
                case "ExtensionUnit":
                case "ScalanceXC-400":
                case "ScalanceXCM300":
                case "ScalanceXRM300":
                case "ScalanceXCH300":
                case "ScalanceXRH300":
                case "NetworkSecurity":
                case "ScalanceXR100WG":
                case "ScalanceXR300WG":
                case "PanelIpc477DPro":
                case "PanelIpc477EPro":
                case "PanelIpc277Gpro":
                case "ComfortPanelPro":
                case "SimocodeMCP":
                case "ScalanceXCM100_XCH100":
                case "IndustrialThinClients":
                case "ScalanceXR300EEC":
                case "Industrial_IoT_Gateways_Devices":
                case "PanelIpcPX-39APro":
                case "IndustrialFlatPanelPro":
                case "UnifiedComfortPanelPro":
                    return this.AllowToSelectSlotWithSlotAssignment(slot, mlfb, deviceTypeId);

                case "ET200_AL":
                    return this.AllowToSelectSlotEt200Al(slot, mlfb);

                case "ET200_SP":
                case "ET200_BL":
                    return this.AllowToSelectSlotEt200Sp(slot, mlfb, currentSelectionStatus, graph);

                case "ET200_M":
                    return this.AllowToSelectSlotEt200M(mlfb, currentSelectionStatus);

                case "SitopPsu8600":
                    return this.AllowToSelectSlotSitopPsu8600(slot, mlfb, graph);

                case "ET200_S":
                    return this.AllowToSelectSlotEt200S(slot, mlfb, currentSelectionStatus);

                case "ET200_PRO":
                    return this.AllowToSelectSlotEt200Pro(slot, mlfb, currentSelectionStatus);

                case "S7_1500":
                    return this.AllowtoSelectSlotS71500(slot, mlfb, currentSelectionStatus, deviceTypeId);

                case "ET200_SP_HA":
                    return this.AllowToSelectSlotEt200SpHa(mlfb, currentSelectionStatus);

                case "DALRILIN_3RB2":
                    return AllowToSelectSlotDALRILIN3RB2();

                case "Sentron":
                    return AllowToSelectSlotSentron();

                case "Motors":
                case "Drives":
                    return AllowToSelectDrives();

                case "3NP1FuseSwitch":
                case "AirCircuitBreakers3WA":
                case "SwitchDisconnector3LD":
                case "MotorStarter3RM1":
                case "OpenPowerSwitches3Wl10":
                case "Dalrilin3SK":
                case "MoldedCaseCircuitBreakers3Va":
                case "OpenPowerSwitches3Wl":
                case "SwitchConnector3KF":
                case "3SE5":
                    return AllowToSelectOtherExternalArticles();

                case "DalrilinActConfigurator":
                    return AllowToSelectDalrilinAct();

                case "Y_LINK":
                case "IoLink":
                case "CMS1000":
                case "CMS2000":
                case "DalrilinRelais":
                case "ET200_ECOPN":
                case "ET200_CLEAN":
                case "AsInterface":
                case "SIMATIC_CFU":
                case "AsInterfaceAccessories":
                case "ET200_MP":
                case "MS_M200D":
                case "ET200_ISP":
                case "NetworkTransitions":
                case "OpticalLinkModules":
                case "S7_1500_Drive_Controller":
                    return this.AllowPluggableAccessory(mlfb, currentSelectionStatus);

                default:
                    throw new XmlProductServiceException("unknown DeviceTypeId");
            }
        }

        /// <summary>
        /// Determines whether the specified mlfb is valid.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="textId">The text identifier.</param>
        /// <param name="context">The context.</param>
        /// <param name="mlfbPosition">Position of the mlfb</param>
        /// <param name="mlfbValue">Value of the mlfb</param>
        /// <returns>
        ///   <c>true</c> if [is mlfb valid] [the specified mlfb]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckMlfbByRelations(string mlfb, string deviceType, string context, out string textId, int? mlfbPosition = null, string mlfbValue = null)
        {
            var xmlRelationService = new XmlRelationService(this.xmlService);
            var relationPropertyTuple = xmlRelationService.GetRelations(context, deviceType, this.GetDeviceFamily(deviceType).Name);

            if (mlfbPosition != null && mlfbValue != null)
            {
                // Narrows the relations to those that constrain the given position to exactly the
                // given value. Both optional arguments must be set for this filter to apply.
                relationPropertyTuple = relationPropertyTuple.Where(r => r.Properties.Any(p => p.Key == mlfbPosition.ToString() && p.Value != null && p.Value.ToString() == mlfbValue));
            }

            // The MLFB counts as valid when CheckRelations reports no hit. textId carries the text
            // id that CheckRelations provides.
            return !RelationPropertyHelper.CheckRelations(
                relationPropertyTuple,
                kvp =>
                {
                    // Relation keys are 1-based MLFB positions. Key "3" compares mlfb[2] with the
                    // single character stored in the relation value. A value longer than one
                    // character makes char.Parse throw.
                    int key = int.Parse(kvp.Key) - 1;
                    return mlfb[key] == char.Parse(kvp.Value as string);
                },
                out textId);
        }

        /// <summary>
        /// Determines whether the specified mlfb is valid.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <returns>
        ///   <c>true</c> if [is mlfb valid] [the specified mlfb]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckMlfbExists(string mlfb, EditionsFilterMode editionsFilterMode)
        {
            // Null or empty MLFBs never exist.
            if (string.IsNullOrEmpty(mlfb))
            {
                return false;
            }

            return this.GetMlfbsForEditions(editionsFilterMode).Contains(mlfb);
        }

        /// <summary>
        /// Gets the decision graph.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <returns>An <see cref="IDecisionGraph" /> that contains all available decisions for the <paramref name="deviceFamily" />.</returns>
        public IDecisionGraph CreateDecisionGraph(DeviceFamily deviceFamily)
        {
            return this.xmlService.GetDecisionGraph(deviceFamily);
        }

        /// <summary>
        /// Gets the decision graph.
        /// </summary>
        /// <param name="deviceFamilyLayer">The deviceFamilyLayer.</param>
        /// <returns>An <see cref="IDecisionGraph" /> that contains all available decisions for the <paramref name="deviceFamilyLayer" />.</returns>
        public IDecisionGraph CreateDecisionGraph(ICatalogItem deviceFamilyLayer)
        {
            return this.xmlService.GetDecisionGraph(deviceFamilyLayer);
        }

        /// <summary>
        /// Gets a list of all device families available as known to the product service.
        /// </summary>
        /// <returns>A list of all device families available as known to the product service.</returns>
        public List<DeviceFamily> GetAllDeviceFamilies()
        {
            return this.databaseService.GetDeviceFamilies().ToList();
        }

        /// <summary>
        /// Gets a list of all device types available as known to the product service.
        /// </summary>
        /// <param name="editionsMode">The editions filter mode.</param>
        /// <returns>A list of all device types available as known to the product service.</returns>
        public IEnumerable<string> GetAllDeviceTypeIds(EditionsFilterMode editionsMode)
        {
            var allDeviceTypeIds = this.databaseService.GetAllDeviceTypeIds();

            return EditionsServiceHelper.ApplyEditionsFilterForDeviceType(allDeviceTypeIds, editionsMode, this.editionsService);
        }

        /// <summary>
        /// Gets the mlfb.
        /// </summary>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <returns>IEnumerable of string.</returns>
        public IEnumerable<string> GetAllMlfb(EditionsFilterMode editionsFilterMode)
        {
            return this.GetMlfbsForEditions(editionsFilterMode);
        }

        /// <summary>
        /// Gets a list of all article group members for a specific device type and specific article groups.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <param name="groupNames">The group names.</param>
        /// <returns>
        ///   <see cref="IEnumerable{T}" /> of <see cref="string" />.
        /// </returns>
        public IEnumerable<string> GetArticleGroupMembers(string deviceType, EditionsFilterMode editionsFilterMode, params string[] groupNames)
        {
            var virtualGroupMembers = new List<string>();
            foreach (var items in groupNames)
            {
                virtualGroupMembers.AddRange(this.groupService.GetGroupMembers(items));
            }

            var allMembers = virtualGroupMembers.Distinct();

            if (string.IsNullOrEmpty(deviceType))
            {
                return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allMembers, editionsFilterMode, this.editionsService);
            }

            // Members are combined from every named group and deduplicated. A non-empty device
            // type also restricts them to members of that type.
            return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allMembers.Where(m => this.IsMemberOfDeviceType(m, deviceType)), editionsFilterMode, this.editionsService);
        }

        /// <summary>
        /// Gets the article group name.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The articl group</returns>
        /// <exception cref="XmlProductServiceException">mlfb is null or empty.</exception>
        public IEnumerable<string> GetArticleGroupNames(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new XmlProductServiceException("mlfb is null or empty.");
            }

            return this.groupService.GetGroupNames(mlfb);
        }

        /// <summary>
        /// Gets the article image properties.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>A list of xaml filenames with the key for mapping them in the XAML-file of the graphic.</returns>
        public IEnumerable<Tuple<string, string, string>> GetArticleImageCustomizeProperties(string mlfb)
        {
            return this.databaseService.GetXamlProperties(mlfb).ToList();
        }

        /// <summary>
        /// Gets the article image properties.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="grahpicType">Type of the grahpic.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns>
        /// The article image properties.
        /// </returns>
        public Dictionary<string, string> GetArticleImageProperties(string mlfb, string grahpicType, string deviceType = null)
        {
            if (mlfb == null)
            {
                throw new XmlProductServiceException("The specifed id is null");
            }

            return this.databaseService.GetArticleImageProperties(mlfb);
        }

        /// <summary>
        /// Gets the pin assignment.
        /// </summary>
        /// <param name="articleMlfb">The article mlfb.</param>
        /// <returns>Returns a list of all pin assignments that matching the given parameters.</returns>
        public IEnumerable<ArticlePinAssignment> GetArticlePinAssignment(string articleMlfb)
        {
            if (string.IsNullOrEmpty(articleMlfb))
            {
                return new List<ArticlePinAssignment>();
            }

            return this.databaseService.GetPinAssignments(articleMlfb);
        }

        /// <summary>
        /// Gets the article properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns>Dictionary of <see cref="PropertyGridItem" />.</returns>
        public Dictionary<PropertyGridItem, IEnumerable<Condition>> GetArticleProperties(DeviceFamily deviceFamily, DeviceType deviceType)
        {
            // Cached per family and type name pair. The cached instance is shared by all callers.
            var cacheKey = new TwinKey(deviceFamily.Name, deviceType.Name);
            return this.cacheAppComponent.ArticlePropertyGridItemsCache.GetOrAdd(cacheKey, () => this.xmlService.GetArticleProperties(deviceFamily, deviceType)) as Dictionary<PropertyGridItem, IEnumerable<Condition>>;
        }

        /// <summary>
        /// Gets the value of the property "g_Art" or an empty DeviceProperty.
        /// </summary>
        /// <param name="propertyKey">The name of the property.</param>
        /// <returns>The values of the property "g_Art" or an empty DeviceProperty.</returns>
        public IEnumerable<Tuple<string, ValueWithUnit>> GetArticlePropertiesByKey(string propertyKey)
        {
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentException(nameof(propertyKey));
            }

            // Get all properties from the database
            var articlePropertyValues = this.databaseService.GetPropertiesByKey(propertyKey).ToList();

            // Override properties from SIPLUS
            foreach (var siplusPropertyValue in this.productDataProvider.GetPropertiesByKey(propertyKey).ToList())
            {
                // Only ids that the SIPLUS provider claims are overridden.
                if (this.productDataProvider.IsFor(siplusPropertyValue.Item1))
                {
                    // SIPLUS values replace only entries already loaded from the database. A
                    // SIPLUS-only key is not added.
                    var originalIndex = articlePropertyValues.FindIndex(p => p.Item1 == siplusPropertyValue.Item1);
                    if (originalIndex >= 0)
                    {
                        articlePropertyValues[originalIndex] = siplusPropertyValue;
                    }
                }
            }

            return articlePropertyValues;
        }

        /// <summary>
        /// Gets a specified MLFB property value.
        /// </summary>
        /// <param name="id">Id of the MLFB.</param>
        /// <param name="propertyKey"> Key of the property.</param>
        /// <returns>An <see cref="ValueWithUnit" />, or null if the id can't be found or is not an article.</returns>
        public ValueWithUnit GetArticlePropertyValue(string id, string propertyKey)
        {
            switch (propertyKey)
            {
                case "Extension":
                    return ValueWithUnit.Create("true", Unit.Bool);

                case "Central":
                    return ValueWithUnit.Create("true", Unit.Bool);

                default:
                {
                    if (this.productDataProvider.IsFor(id))
                    {
                        return this.CreateSiplusValue(id, propertyKey);
                    }
                    else
                    {
                        return this.databaseService.GetFirstOrDefaultPropertiesValue(id, propertyKey);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a specified MLFB property value.
        /// </summary>
        /// <param name="mlfb">Id of the MLFB.</param>
        /// <param name="propertyKey"> Key of the property.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> of <see cref="ValueWithUnit" />, or null if the id can't be found or is not an article.</returns>
        public IEnumerable<ValueWithUnit> GetArticlePropertyValues(string mlfb, string propertyKey)
        {
            if (this.productDataProvider.IsFor(mlfb))
            {
                return new[] { this.CreateSiplusValue(mlfb, propertyKey) };
            }

            return this.databaseService.GetPropertiesValue(mlfb, propertyKey);
        }

        /// <summary>
        /// Get a <see cref="IEnumerable{T}" /> of <see cref="string" /> containing all Ids of article proposals for a specified device type.s.
        /// </summary>
        /// <param name="deviceType">The device type of the device.</param>
        /// <param name="articleGroup">The article group.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <param name="properties">key value dictionary of properties where key is the name of the property and value is its desired value.</param>
        /// <returns>Returns a IEnumerable{string} containing all Ids of article proposals for a specified device type.</returns>
        /// <exception cref="ArgumentNullException">Thrown when deviceTypeId and/or articleGroup is null.</exception>
        public IEnumerable<string> GetArticlesByProperties(string deviceType, string articleGroup, EditionsFilterMode editionsFilterMode, Dictionary<string, string> properties = null)
        {
            ArgumentNullException.ThrowIfNull(deviceType);
            ArgumentNullException.ThrowIfNull(articleGroup);

            // An article must belong to the device type and to the group and have all wanted
            // properties. Only then is the editions filter applied.
            var allArticlesByProperties = this.databaseService.GetArticlesForDeviceType(deviceType)
                .Intersect(this.groupService.GetGroupMembers(articleGroup))
                .Where(a => HasAllProperties(properties, a));

            return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allArticlesByProperties, editionsFilterMode, this.editionsService);
        }

        /// <summary>
        /// Get a <see cref="IEnumerable{T}" /> of <see cref="string" /> containing all Ids of article proposals for a specified device type.s.
        /// </summary>
        /// <param name="deviceType">The device type of the device.</param>
        /// <param name="articleGroup">The article group.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <param name="properties">key value dictionary of properties where key is the name of the property and value is its desired value.</param>
        /// <returns>
        /// Returns a IEnumerable{string} containing all Ids of article proposals for a specified device type.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when deviceTypeId and/or articleGroup is null.</exception>
        public IEnumerable<string> GetArticlesByProperties(string deviceType, string articleGroup, EditionsFilterMode editionsFilterMode, Dictionary<string, ValueWithUnit> properties)
        {
            ArgumentNullException.ThrowIfNull(deviceType);
            ArgumentNullException.ThrowIfNull(articleGroup);

            var allArticlesByProperties = this.databaseService.GetArticlesForDeviceType(deviceType)
            .Intersect(this.groupService.GetGroupMembers(articleGroup))
            .Where(a => HasAllProperties(properties, a));

            return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allArticlesByProperties, editionsFilterMode, this.editionsService);
        }

        /// <summary>
        /// Gets the articles for device type.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="onlyArticlesForDeviceCreation">if set to <c>true</c> [only articles for device creation].</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <param name="reorderSiplus">Reorder siplus at the end o the list.</param>
        /// <returns>
        /// The articles for device type.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">deviceTypeId.</exception>
        public IEnumerable<string> GetArticlesForDeviceType(string deviceTypeId, bool onlyArticlesForDeviceCreation, EditionsFilterMode editionsFilterMode, bool reorderSiplus = false)
        {
            ArgumentNullException.ThrowIfNull(deviceTypeId);

            // Sorted by MLFB before any reordering, so the SIPLUS block below keeps this sorted
            // order.
            var allArticlesForDeviceType = this.databaseService.GetArticlesForDeviceType(deviceTypeId).OrderBy(mlfb => mlfb).ToList();

            // hide valveterminal and base unit cover
            if (deviceTypeId == "ET200_SP_HA" && FeatureFlags.Service.GetMode(ValveTerminalsInSpHaFeature.Instance) == ValveTerminalsInSpHaFeature.HiddenMode)
            {
                allArticlesForDeviceType = this.RemoveValveTerminalsAndBaseUnitCover(allArticlesForDeviceType).ToList();
            }

            // Reorder SIPLUS
            if (reorderSiplus)
            {
                // Get list of mlfb articles to move to the end of the list
                var excludedArticles = allArticlesForDeviceType.Where(a => this.IsMemberOfArticleGroup(a, "Siplus")).ToList();
                // Moves SIPLUS articles to the end while keeping their relative order.
                allArticlesForDeviceType.RemoveAll(p => excludedArticles.Contains(p));
                allArticlesForDeviceType.AddRange(excludedArticles);
            }

            if (!onlyArticlesForDeviceCreation)
            {
                return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allArticlesForDeviceType, editionsFilterMode, this.editionsService);
            }
            else
            {
                // Articles flagged "ArticleNotForDeviceCreation" are dropped. A missing property
                // is taken as not flagged only if AsBool yields false for a null value.
                return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allArticlesForDeviceType.Where(mlfb => !this.GetArticlePropertyValue(mlfb, "ArticleNotForDeviceCreation").AsBool()), editionsFilterMode, this.editionsService);
            }
        }

        /// <summary>
        /// Gets the culturalized article text.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns>
        /// Culturized article text
        /// </returns>
        /// <exception cref="System.ArgumentNullException">mlfb</exception>
        public string GetArticleText(string mlfb, CultureInfo cultureInfo, string deviceType = null)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            ArgumentNullException.ThrowIfNull(cultureInfo);

            // A plugin data source title overrides every other text source.
            var pluginTitle = this.dataSource?.GetArticleText(mlfb, cultureInfo);
            if (!string.IsNullOrEmpty(pluginTitle))
            {
                return pluginTitle;
            }

            if (string.IsNullOrEmpty(deviceType))
            {
                return this.GetTextWithoutDeviceTypeId(mlfb, cultureInfo);
            }

            return this.GetTextWithDeviceTypeId(mlfb, cultureInfo, deviceType);
        }

        /// <summary>
        /// Gets the custom maker.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>string</returns>
        /// <exception cref="System.ArgumentNullException">mlfb.</exception>
        public string GetCustomMaker(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return this.nonPersistentProductService.GetArticleCustomMaker(mlfb);
        }

        /// <summary>
        /// Evaluates if the device type is deprecated.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <returns>
        ///   <c>true</c> if [is device type deprecated] [the specified device type]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDeviceTypeDeprecated(string deviceType)
        {
            var milestone = this.databaseService.GetDeviceTypeMilestone(deviceType);
            // Only this exact milestone value marks a device type as deprecated. A missing
            // milestone means not deprecated.
            return milestone.HasValue && milestone.Value == 490;
        }

        /// <summary>
        /// Get article type.
        /// </summary>
        /// <param name="mlfb">The article mlfb.</param>
        /// <returns>The article type.</returns>
        public string GetArticleType(string mlfb)
        {
            return this.databaseService.GetArticleType(mlfb);
        }

        /// <summary>
        /// Gets the specified catalog.
        /// </summary>
        /// <param name="catalogId">The catalog identifier.</param>
        /// <returns>Returns an <see cref="ICatalog" /> containing all <see cref="CatalogItem" /> of the given <paramref name="catalogId" />.</returns>
        public ICatalog GetCatalog(string catalogId)
        {
            if (string.IsNullOrEmpty(catalogId))
            {
                throw new ArgumentException(nameof(catalogId));
            }

            if (catalogId == "Family")
            {
                return new FamilyCatalog(this, this.libraryService, this.localeAppComponent.CurrentCulture, catalogId, this.pluginRepository);
            }

            return new Catalog(this, this.localeAppComponent.CurrentCulture, catalogId);
        }

        /// <summary>
        /// Get all child elements of a specific catalog item position.
        /// </summary>
        /// <param name="deviceTypeId">The device type id.</param>
        /// <param name="parentCatalogItem">The catalog position.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> of all child elements of the specified catalog position.</returns>
        public IEnumerable<CatalogItem> GetCatalog(string deviceTypeId, CatalogItem parentCatalogItem)
        {
            if (string.IsNullOrEmpty(parentCatalogItem.Position))
            {
                throw new XmlProductServiceException("catalog item position is null or empty");
            }

            var catalogItemsForDevice = this.databaseService.GetCatalogItems(deviceTypeId, parentCatalogItem, this.localeAppComponent.CurrentCulture);

            var device = new Device(deviceTypeId, deviceTypeId);

            // The feature filters run in factory order, each one on the output of the previous
            // one.
            foreach (ICatalogFilter catalogFilterDecorator in CatalogFiltersFactory.GetCatalogFeatureFilters(FeatureFlags.Service))
            {
                catalogItemsForDevice = catalogFilterDecorator.GetFilterItems(null, device, null, parentCatalogItem, catalogItemsForDevice, this);
            }

            // Catalog children are always filtered for the Simulation edition, whatever mode the
            // caller uses.
            catalogItemsForDevice = EditionsServiceHelper.ApplyEditionsFilterForCatalogItem(catalogItemsForDevice, EditionsFilterMode.Use, this.editionsService);

            // Für selektionstool da hier keine obereben Produkte angezeigt werden sollen
            if (!this.editionsService.IsAppModuleHidden("SolutionNavigation.Dc24VConfigurator"))
            {
                return catalogItemsForDevice;
            }

            return catalogItemsForDevice.Where(catalogItem => catalogItem.Id != "GoToDc24VoltCommand");
        }

        /// <summary>
        /// Gets the catalog item of the parent level to the given position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="device">The device.</param>
        /// <returns>
        /// Returns the catalog item of the parent level to the given position or null if the top level is reached.
        /// </returns>
        public CatalogItem GetCatalogParent(string position, string device)
        {
            // Positions are dot-separated paths. The parent of "1.4.12" is "1.4", and a position
            // without a dot is already top level.
            int lastIndexOfPosition = position.LastIndexOf('.');
            if (lastIndexOfPosition == -1)
            {
                return null;
            }

            var parent = position.Substring(0, lastIndexOfPosition);

            return this.databaseService.GetSingleCatalogItem(parent, device);
        }

        /// <summary>
        /// Gets the catalog position.
        /// </summary>
        /// <param name="catalogItemId">The catalog item identifier.</param>
        /// <param name="device">The device.</param>
        /// <returns>The catalog position as string.</returns>
        public string GetCatalogPosition(string catalogItemId, string device)
        {
            return this.databaseService.GetCatalogItemPosition(catalogItemId, device);
        }

        /// <summary>
        /// Gets the catalog type for a specified id.
        /// </summary>
        /// <param name="deviceTypeId">Id of the  device type.</param>
        /// <returns>Catalog type as <see cref="ValueWithUnit" />.</returns>
        public string GetCatalogType(string deviceTypeId)
        {
            return (this.databaseService.GetFirstOrDefaultPropertiesValue(deviceTypeId, "CatalogType")).AsString(null);
        }

        /// <summary>
        /// Get the WLAN channel list as an T.
        /// </summary>
        /// <param name="country">The country code as string.</param>
        /// <param name="ieeeStandard">The ieee standard as string.</param>
        /// <returns>Returns the channel list as an <see cref="IEnumerable{T}" /> of <see cref="int" />.</returns>
        public IEnumerable<int> GetChannelList(string country, string ieeeStandard)
        {
            return CsvHelper.GetCsvContentCountryList(this.csvResourceService)
                .AsEnumerable()
                .Where(s => s.Field<string>("COUNTRY") == country && s.Field<string>("MODE") == ieeeStandard)
                .Select(c => c.Field<string>("CH")).Distinct().Select(InvariantCultureConverter.StringToInt);
        }

        /// <summary>
        /// Gets the optional channel width list.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="ieeeStandard">The IEEE standard.</param>
        /// <param name="wlanChannel">The WLAN channel.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> of <see cref="string"/> containing the
        /// string literals for the channel widths as to be used for translation.</returns>
        public IEnumerable<string> GetChannelWidthList(string country, string ieeeStandard, int wlanChannel)
        {
            var countryList = CsvHelper.GetCsvContentCountryList(this.csvResourceService);

            var filteredRows = countryList
                .AsEnumerable()
                .Where(dataRow => CsvHelper.HasAttributes(dataRow, country, ieeeStandard, wlanChannel));

            // Only the first matching CSV row decides each width. The value "1" marks the width as
            // allowed, and the yield order is 20, 40-, 40+.
            if (filteredRows.Select(c => c.Field<string>("HT20")).FirstOrDefault() == "1")
            {
                yield return "WlanDistanceCalculator.Settings.ChannelWidth.20MHz";
            }

            if (filteredRows.Select(c => c.Field<string>("HT40-")).FirstOrDefault() == "1")
            {
                yield return "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus";
            }

            if (filteredRows.Select(c => c.Field<string>("HT40+")).FirstOrDefault() == "1")
            {
                yield return "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus";
            }
        }

        /// <summary>
        /// Gets the color code label.
        /// </summary>
        /// <param name="colorLabelType">string colorCodeLabelType.</param>
        /// <returns>Returns the key for texts of the color code of the ET200S module.</returns>
        public string GetColorCodeLabel(string colorLabelType)
        {
            return this.databaseService.GetColorCodeLabel(colorLabelType);
        }

        /// <summary>
        /// Gets a list of properties defined as compare property for a specific device family.
        /// </summary>
        /// <param name="deviceFamily">Name of the device family.</param>
        /// <returns>A list of property keys.</returns>
        /// <exception cref="ArgumentNullException">Thrown when device family is null.</exception>
        public IEnumerable<string> GetCompareProperties(string deviceFamily)
        {
            if (string.IsNullOrEmpty(deviceFamily))
            {
                throw new ArgumentNullException(nameof(deviceFamily));
            }

            return this.xmlService.GetCompareProperties(deviceFamily);
        }

        /// <summary>
        /// Gets the country iso code.
        /// </summary>
        /// <param name="countryName">Name of the country.</param>
        /// <returns>The the ISO Code of the Country.</returns>
        public string GetCountryIsoCode(string countryName)
        {
            return this.xmlService.GetCountryIsoCode(countryName);
        }

        /// <summary>
        /// Get the country list as an IEnumerable of strings.
        /// </summary>
        /// <returns>Returns the country list as an <see cref="IEnumerable{T}" /> of <see cref="string" />.</returns>
        public IEnumerable<string> GetCountryList()
        {
            return CsvHelper.GetCsvContentCountryList(this.csvResourceService)
                .AsEnumerable().Select(c => c.Field<string>("COUNTRY")).Distinct().ToList();
        }

        /// <summary>
        /// Get the data rate list.
        /// </summary>
        /// <param name="iEeeStandard">The ieee standard.</param>
        /// <param name="channelWidth">Width of the channel.</param>
        /// <param name="guardInterval">The guard interval.</param>
        /// <param name="antennaAmount">The antenna amount.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>The data rate list.</returns>
        /// <exception cref="System.Exception">guardInterval cannot be null for Standard IEEE 11n.</exception>
        public IEnumerable<string> GetDataRateList(string iEeeStandard, string channelWidth, int? guardInterval, string antennaAmount, string mlfb)
        {
            var dataTable = CsvHelper.GetCsvContentDataRate(this.csvResourceService, this, iEeeStandard, mlfb);
            IEnumerable<string> dataRates = new List<string>();
            var columnName = "DataTransferRate";

            if (CsvResourceConstants.IeeeStandards.IsStandard11N(iEeeStandard) || CsvResourceConstants.IeeeStandards.IsStandard11Ac(iEeeStandard))
            {
                // For 11n and 11ac, a channel width and a non-zero guard interval are required,
                // because the rate column name is built from both.
                if (string.IsNullOrEmpty(channelWidth) || guardInterval == null || guardInterval == 0)
                {
                    throw new Exception("guardInterval cannot be null for Standard IEEE 11n");
                }

                columnName = CsvHelper.GetDataTransferRateColumnName11N(channelWidth, guardInterval);
                // An unknown width and guard interval combination yields an empty list instead of
                // an error.
                if (!dataTable.Columns.Contains(columnName))
                {
                    return dataRates.ToList();
                }

                return dataTable
                    .AsEnumerable()
                    .Where(c => c.Field<string>("Streams") == antennaAmount)
                    .Select(s => s.Field<string>(columnName))
                    .Where(s => !string.IsNullOrEmpty(s))
                    .Distinct();
            }

            if (!dataTable.Columns.Contains(columnName))
            {
                return dataRates.ToList();
            }

            try
            {
                dataRates = dataTable.AsEnumerable().Select(s => s.Field<string>(columnName)).Distinct();
            }
            catch (Exception exception)
            {
                GLog.Error(exception, "Column " + columnName + " not found at WlanStandard " + iEeeStandard);
            }

            return dataRates.ToList();
        }

        /// <summary>
        /// Get the antenna amount.
        /// </summary>
        /// <param name="typeOfWlanDevice">Type of the WLAN device.</param>
        /// <param name="country">The country.</param>
        /// <param name="ieeeStandard">The ieee standard.</param>
        /// <param name="wlanChannel">The WLAN channel.</param>
        /// <returns>The antenna amount.</returns>
        public int GetDbm(List<string> typeOfWlanDevice, string country, string ieeeStandard, int wlanChannel)
        {
            var transmitPower = CsvHelper.GetReaderCountryList(this.csvResourceService).GetCsvContent()
                .AsEnumerable()
                .Where(s => CsvHelper.HasAttributes(s, country, ieeeStandard, wlanChannel))
                .Select(c => c.Field<string>("dBm")).Distinct();

            var transmitPowerList = transmitPower as IList<string> ?? transmitPower.ToList();
            // No matching row means a transmit power of 0.
            if (!transmitPowerList.Any())
            {
                return 0;
            }

            // The CSV is expected to hold at most one distinct dBm value per country, standard and
            // channel. Several distinct values make Single throw.
            return transmitPowerList.Select(InvariantCultureConverter.StringToInt).Single();
        }

        /// <summary>
        /// Gets the decision graph by device type identifier.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <returns>Loads and get the decision, if the devices that the structure if correct.</returns>
        public IDecisionGraph GetDecisionGraphByDeviceType(string deviceType)
        {
            var deviceFamily = this.GetDeviceFamily(deviceType);
            var decisionDescription = this.xmlService.GetExtendDecisionGraphForDeviceType(deviceFamily, new DeviceType(deviceType, deviceFamily));
            return decisionDescription;
        }

        /// <summary>
        /// Gets a specified description.
        /// </summary>
        /// <param name="id">Id of the object.</param>
        /// <param name="culture">Culture information.</param>
        /// <param name="preferredDescriptionType">The preferred description type.</param>
        /// <returns>Description of the object as string.</returns>
        public string GetDescription(string id, CultureInfo culture, string preferredDescriptionType = null)
        {
            var descriptionName = "Description";

            if (!string.IsNullOrEmpty(preferredDescriptionType))
            {
                descriptionName = preferredDescriptionType;
            }

            var text = this.databaseService.GetText(id, descriptionName, culture);

            // GetText returns the id itself when no text exists, so equality with the id means
            // "not found".
            if (text != id)
            {
                return text;
            }

            // Falls back to the plain "Description" text when the preferred type has no entry. If
            // none was preferred, the same lookup simply runs again.
            text = this.databaseService.GetText(id, "Description", culture);

            if (text != id)
            {
                return text;
            }

            return id;
        }

        /// <summary>
        /// get one Parent DeviceFamily who can have the Catalog item parameter. It is used for extending the device types.
        /// </summary>
        /// <param name="deviceTypeId">identifier of the device type</param>
        /// <returns>Returns the device family position in the catalog</returns>
        public string GetDeviceCatalogPosition(string deviceTypeId)
        {
            return "0";
        }

        /// <summary>
        /// Gets the device families.
        /// </summary>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <returns>A list of all published device families available as known to the product service.</returns>
        public List<DeviceFamily> GetDeviceFamilies(EditionsFilterMode editionsFilterMode)
        {
            var allDeviceFamilies = this.databaseService.GetDeviceFamilies();

            // Filter unpublished before edition filtering
            List<DeviceFamily> publishedItems = new List<DeviceFamily>(allDeviceFamilies.Count);
            foreach (var deviceFamily in allDeviceFamilies)
            {
                // Unpublished families are dropped before the editions filter, so that filter
                // never sees them.
                bool isPublished = this.GetPropertyValueById(deviceFamily.Name, "Published").AsBool();
                if (isPublished)
                {
                    publishedItems.Add(deviceFamily);
                }
            }

            // Published families are sorted numerically by the last catalog position segment, so
            // "1.10" comes after "1.9". Any family with a missing or non-numeric position makes
            // the whole call throw.
            return EditionsServiceHelper.ApplyEditionsFilterForDeviceFamily(publishedItems.OrderBy(this.GetLastPositionValue), editionsFilterMode, this.editionsService).ToList();
        }

        /// <summary>
        /// Gets the device family of the device type whose catalog holds the catalog item; null when none does.
        /// </summary>
        public DeviceFamily GetDeviceFamilyByCatalogItemId(string id)
        {
            var deviceTypeId = this.databaseService.GetDeviceTypeIdOfCatalogItem(id);
            return string.IsNullOrEmpty(deviceTypeId) ? null : this.GetDeviceFamily(deviceTypeId);
        }

        /// <summary>
        /// Gets the device family.
        /// </summary>
        /// <param name="deviceTypeId">The device identifier.</param>
        /// <returns>
        /// a DeviceFamily or null, if device is a product.
        /// </returns>
        public DeviceFamily GetDeviceFamily(string deviceTypeId)
        {
            return this.databaseService.GetDeviceFamily(deviceTypeId);
        }

        /// <summary>
        /// Get the mapping for a specific mlfb of an article.
        /// </summary>
        /// <param name="sourceDeviceFamily">The source device family.</param>
        /// <param name="targetDeviceFamily">The target device family.</param>
        /// <param name="articleMlfb">The article mlfb.</param>
        /// <returns>Returns the matching mapping.</returns>
        public MigrationTargetInfo GetDeviceMigrationMappingForMlfb(string sourceDeviceFamily, string targetDeviceFamily, string articleMlfb)
        {
            return this.deviceMigrationService.GetMappingForMlfb(sourceDeviceFamily, targetDeviceFamily, articleMlfb);
        }

        /// <summary>
        /// Gets the device properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns>A dictionary of settings and corresponding configuration options.</returns>
        public IList<PropertyGridItem> GetDeviceProperties(DeviceFamily deviceFamily, DeviceType deviceType)
        {
            return this.xmlService.GetDeviceProperties(deviceFamily, deviceType);
        }

        /// <summary>
        /// Gets the article PMD datas: the technical values of the article by their PMD key.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        public Dictionary<string, ValueWithUnit> GetArticlePmdDatas(string mlfb)
        {
            var pmdDatas = new Dictionary<string, ValueWithUnit>();
            foreach (var technicalData in this.databaseService.GetTechnicalDatas(mlfb))
            {
                pmdDatas[technicalData.Item1] = technicalData.Item2;
            }

            return pmdDatas;
        }

        /// <summary>
        /// Gets the sketch item properties: the device properties of the sketch item type in the sketches family.
        /// </summary>
        /// <param name="sketchItemType">Type of the sketch item (see <see cref="SketchItemTypes"/>).</param>
        public IEnumerable<PropertyGridItem> GetSketchItemProperties(string sketchItemType)
        {
            var sketchFamily = new DeviceFamily(SketchesFamilyName);
            return this.xmlService.GetDeviceProperties(sketchFamily, new DeviceType(sketchItemType, sketchFamily));
        }

        /// <summary>
        /// Gets the sketch properties: the device properties of the sketch itself in the sketches family.
        /// </summary>
        public IEnumerable<PropertyGridItem> GetSketchProperties()
        {
            return GetSketchItemProperties(SketchTypeName);
        }

        /// <summary>
        /// Gets the device properties with current values.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="device">The device.</param>
        /// <returns>
        /// Dictionary of settings and corresponding configuration options.
        /// </returns>
        public IList<PropertyGridItem> GetDevicePropertiesWithCurrentValues(DeviceFamily deviceFamily, Device device)
        {
            var properties = this.xmlService.GetDeviceProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));

            foreach (var pi in properties.Where(item => !item.IgnoreSettingsName))
            {
                // A device setting that is not a string, or not set, falls back to the item
                // default. Items with IgnoreSettingsName keep their current value.
                pi.CurrentValue = device.GetProperty(pi.SettingName) as string ?? pi.DefaultValue;
            }

            return properties;
        }

        /// <summary>
        /// Gets the devices features compare data table.
        /// </summary>
        /// <param name="deviceTypeIds">The device ids.</param>
        /// <returns>Compare Datatable.</returns>
        public DataTable GetDevicesFeaturesCompareDataTable(IEnumerable<string> deviceTypeIds)
        {
            // Materialised once so that a lazy sequence is not enumerated again.
            if (!(deviceTypeIds is IList<string> deviceTypes))
            {
                deviceTypes = deviceTypeIds.ToList();
            }

            var dataTable = new DataTable();

            // The feature column must be the first column. AddFeaturesToCompareTable reads row[0]
            // as the feature id.
            AddCompareTableHeader(dataTable);

            foreach (var deviceType in deviceTypes)
            {
                var deviceFamily = this.GetDeviceFamily(deviceType);
                var deviceFeatures = this.xmlService.GetDeviceFeatures(deviceFamily.Name, deviceType).ToList();
                AddFeaturesToCompareTable(dataTable, deviceFeatures, deviceType);
            }

            // Translation runs last because AddFeaturesToCompareTable matches rows by raw feature
            // ids. Translating earlier would create duplicate rows.
            this.TranslateDataTable(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Gets a list of all device type identifiers of DeviceFamily specified by deviceFamily.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <returns>Returns all device type ids of a device family as list.</returns>
        public IEnumerable<string> GetDeviceTypeIds(DeviceFamily deviceFamily, EditionsFilterMode editionsFilterMode)
        {
            return EditionsServiceHelper.ApplyEditionsFilterForDeviceType(this.GetDirectAndNestedDeviceTypes(deviceFamily), editionsFilterMode, this.editionsService);
        }

        /// <summary>
        /// Gets the device type ids for article.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <returns>All device type ids of a device family as list of string.</returns>
        public IEnumerable<string> GetDeviceTypeIdsForArticle(string mlfb, EditionsFilterMode editionsFilterMode)
        {
            var allDeviceTypeIds = this.databaseService.GetDeviceTypesForArticle(mlfb).Select(dt => dt.Name);
            return EditionsServiceHelper.ApplyEditionsFilterForDeviceType(allDeviceTypeIds, editionsFilterMode, this.editionsService);
        }

        /// <summary>
        /// Gets the culturalized device text.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Culturalized device text
        /// </returns>
        public string GetDeviceTypeText(string deviceType, CultureInfo culture)
        {
            var text = this.databaseService.GetTextDirectly(deviceType, culture);

            if (text != deviceType)
            {
                return text;
            }

            return deviceType;
        }

        /// <summary>
        /// Gets an enumerable list of <see cref="CatalogItem" />s that are filtered for compatibility to the given solution.
        /// </summary>
        /// <param name="solutionGraph">The complete solution information.</param>
        /// <param name="device">The (parent) device for which the compatible sub devices are requested.</param>
        /// <param name="catalogId">The Identifier of the sub device's catalog</param>
        /// <param name="parent">a <see cref="CatalogItem" /> that acts as parent</param>
        /// <param name="culture">The language information.</param>
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> containing all compatible <see cref="CatalogItem" /> for the specified catalog id.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// solutionGraph
        /// or
        /// device
        /// or
        /// parent.
        /// </exception>
        public IEnumerable<CatalogItem> GetFilteredAccessoryCatalogItems(ISolutionGraph solutionGraph, Device device, string catalogId, CatalogItem parent, CultureInfo culture)
        {
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(parent);

            var catalogItems = this.GetCatalog(catalogId, parent);

            var articleCatalogFilter = AccessoryCatalogFilterFactory.GetCatalogFilter(this, solutionGraph, device);
            return articleCatalogFilter.GetFilteredItems(parent, catalogItems);
        }

        /// <summary>
        /// get a list of filtered items
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="parentCatalogItem">The parent catalog item.</param>
        /// <returns>
        /// returns a list of filtered catalog items.
        /// </returns>
        public IEnumerable<CatalogItem> GetFilteredItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem)
        {
            List<CatalogItem> catalogItems = this.GetCatalog(parentCatalogItem.Source, parentCatalogItem).ToList();

            // The filter is chosen by device type. A null device gives a null type id.
            catalogItems = CatalogFiltersFactory.GetCatalogFilter(device?.DeviceTypeId, parentCatalogItem, this)
                .GetFilterItems(slot, device, solutionGraph, parentCatalogItem, catalogItems, this)
                .ToList();

            return EditionsServiceHelper.ApplyEditionsFilterForCatalogItem(catalogItems, EditionsFilterMode.Use, this.editionsService);
        }

        /// <summary>
        /// Gets the foreign product text that is used in order list. Maker and maker URL
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>Not available at Siemens Mall and URL.</returns>
        public string GetForeignProductText(string mlfb)
        {
            // Text is set by AP if Sale is possible on Siemens Mall. Even if there are Url's pointing to other maker's.
            var sale = this.dataSource.GetSiemensMallAvailabilityText(mlfb, this.localeAppComponent.CurrentCulture);
            // Mall availability text takes precedence and is followed by the URL, even when the
            // URL is empty.
            if (!string.IsNullOrEmpty(sale))
            {
                return sale + " " + this.GetForeignProductUrl(mlfb);
            }

            // Text is set, if there is a Url
            if (!this.HasForeignProductUrl(mlfb))
            {
                return null;
            }

            // The "ForeignUrl" text is used as a format string, with the URL inserted at
            // placeholder 0.
            return string.Format(this.GetIdText(ForeignUrl, this.localeAppComponent.CurrentCulture), this.GetForeignProductUrl(mlfb));
        }

        /// <summary>
        /// Returns true, if mlfb has property "ForeignProductUrl".
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        public bool HasForeignProductUrl(string mlfb)
        {
            // Check if this product has foreign url
            var url = this.GetArticlePropertyValue(mlfb, "ForeignProductUrl");
            return !url.IsNull;
        }

        /// <summary>
        /// Gets the foreign product URL.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>Product Url of other maker</returns>
        public string GetForeignProductUrl(string mlfb)
        {
            // Check if this product has foreign url
            ValueWithUnit url = this.localeAppComponent.CurrentCulture.Name == "de"
                ? this.GetArticlePropertyValue(mlfb, "ForeignProductUrlDe")
                : this.GetArticlePropertyValue(mlfb, "ForeignProductUrl");

            // A missing German URL falls back to the general URL before the data source is asked.
            if (url.IsNull)
            {
                url = this.GetArticlePropertyValue(mlfb, "ForeignProductUrl");
            }

            if (!url.IsNull)
            {
                return url.AsDisplayValue(null);
            }

            var dataSourceUrl = this.dataSource.GetUrl(mlfb);

            if (!string.IsNullOrEmpty(dataSourceUrl))
            {
                return dataSourceUrl;
            }

            // Get the url from the Configuration data provider
            return this.dataSource.GetMakerInfo(mlfb)?.Url ?? string.Empty;
        }

        /// <summary>
        /// Get the frequency of channel as an T.
        /// </summary>
        /// <param name="country">The country code as string.</param>
        /// <param name="iEeeStandard">standard ieee.</param>
        /// <param name="wlanChannel">channel list selected.</param>
        /// <returns>Returns the frequency of a specific channel as value of type <see cref="int" />.</returns>
        public int GetFrequencyOfChannel(string country, string iEeeStandard, int wlanChannel)
        {
            var mhzInList = CsvHelper.GetCsvContentCountryList(this.csvResourceService)
                .AsEnumerable()
                .Where(s => CsvHelper.HasAttributes(s, country, iEeeStandard, wlanChannel))
                .Select(c => c.Field<string>("MHz")).Distinct();
            try
            {
                // Exactly one distinct frequency is expected. None or several, and unparsable
                // text, all give 0.
                return mhzInList.Select(InvariantCultureConverter.StringToInt).Single();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Get the group text id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>"GroupId"</returns>
        public string GetGroupTextId(string id)
        {
            return this.databaseService.GetGroupTextId(id);
        }

        /// <summary>
        /// Gets the GSD file.
        /// </summary>
        /// <param name="deviceType">The device identifier.</param>
        /// <param name="alternativeGsdFile">Use Profibus GSD file instead of Profinet GSD file.</param>
        /// <returns>Relative filename of GSD file.</returns>
        public string GetGsdFile(string deviceType, bool alternativeGsdFile = false)
        {
            if (alternativeGsdFile)
            {
                return this.databaseService.GetFirstOrDefaultPropertiesValue(deviceType, "GsdFileProfibus").AsString(null);
            }

            return this.databaseService.GetFirstOrDefaultPropertiesValue(deviceType, "GsdFile").AsString(null);
        }

        /// <summary>
        /// Gets the GSD files for import.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The string array with file names.</returns>
        public IEnumerable<string> GetGsdFilesForImport(string deviceType)
        {
            var gsdFilesString = this.databaseService.GetFirstOrDefaultPropertiesValue(deviceType, "GsdFilesImport").AsString(null);

            if (gsdFilesString != null)
            {
                // Several GSD files are stored as one string separated by semicolons.
                return gsdFilesString.Split(';');
            }

            return new List<string>();
        }

        /// <summary>
        /// Gets the HW config informations.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>Returns the HWConfig items as <see cref="IEnumerable{T}" /> items.</returns>
        public List<PropertyGridItem> GetHwConfigInformations(DeviceType deviceType)
        {
            var hwConfigProperties = this.xmlService.GetHwConfigInformations(deviceType);

            return hwConfigProperties.ToList();
        }

        /// <summary>
        /// Gets a list of entities identified by property key and property value.
        /// </summary>
        /// <param name="propertyKey">The property key used to filter the entities.</param>
        /// <param name="propertyValue">The property value used to filter the entities.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> with identifiers for entities that used the specified keys.</returns>
        public IEnumerable<string> GetIdByPropertyKeyPropertyValue(string propertyKey, string propertyValue)
        {
            return this.databaseService.GetIdByPropertyKeyPropertyValue(propertyKey, propertyValue);
        }

        /// <summary>
        /// Gets a specific IDENT data table.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="withHeader">if set to <c>true</c> [with header].</param>
        /// <returns>Returns a Datatable for the requested identification system.</returns>
        /// <summary>
        /// Gets a specific IDENT data table whose first line names the columns.
        /// </summary>
        public DataTable GetIdentData(IdentDataTypes dataType)
        {
            return GetIdentData(dataType, true);
        }

        public DataTable GetIdentData(IdentDataTypes dataType, bool withHeader)
        {
            var cache = withHeader ? this.identDataCache : this.identDataWithoutHeaderCache;
            return cache.GetOrAdd(dataType, () => CsvHelper.GetDataTableForIdentificationSystems(this.csvResourceService, dataType, withHeader));
        }

        /// <summary>
        /// Gets the id text.
        /// </summary>
        /// <param name="identifiable">The id.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="searchTechnicalValueTexts">The search technical value texts.</param>
        /// <returns>Culturalized text of the Id.</returns>
        public string GetIdText(string identifiable, CultureInfo cultureInfo, bool searchTechnicalValueTexts = false)
        {
            // An empty id returns an empty string without a lookup.
            if (string.IsNullOrEmpty(identifiable))
            {
                // Don't print log output as this is valid for properties of type boolean. (IsExtension, IsCentral, etc.)
                return string.Empty;
            }

            var culture = this.databaseService.GetTextDirectly(identifiable, cultureInfo);

            // GetTextDirectly echoes the id when there is no translation, and that is the signal
            // to try the next source.
            if (culture != identifiable)
            {
                return culture;
            }

            culture = this.nonPersistentProductService.GetArticleText(identifiable);
            if (!string.IsNullOrEmpty(culture))
            {
                return culture;
            }

            // Technical value texts are searched only on request. Without the request, the id
            // itself is the final fallback.
            if (!searchTechnicalValueTexts)
            {
                return identifiable;
            }

            culture = this.databaseService.GetTechnicalValueText(identifiable, cultureInfo);

            return culture;
        }

        /// <summary>
        /// Gets ieee standard list.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <returns>
        /// IeeeStandardList as IList of strings.
        /// </returns>
        public IList<string> GetIeeeStandardList(string country)
        {
            return CsvHelper.GetCsvContentCountryList(this.csvResourceService)
                .AsEnumerable()
                .Where(s => s.Field<string>("COUNTRY") == country)
                .Select(c => c.Field<string>("MODE")).Distinct().ToList();
        }

        /// <summary>
        /// Gets the name of the image.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <returns>File name of the image</returns>
        public string GetImage(string mlfb, out ValueWithUnit height, out ValueWithUnit width)
        {
            // An empty MLFB means an empty slot. It gets the default slot image and a fixed size
            // of 80 by 15.
            if (mlfb.Length < 1)
            {
                height = ValueWithUnit.Create("80", Unit.Meter);
                width = ValueWithUnit.Create("15", Unit.Meter);

                return this.GetImagePath(this.imageFolder, "Default_Slot.png");
            }

            var image = this.databaseService.GetImage(mlfb, out height, out width);
            // An article without an image gets the placeholder image with the same fixed size.
            if (image == null)
            {
                height = ValueWithUnit.Create("80", Unit.Meter);
                width = ValueWithUnit.Create("15", Unit.Meter);
                return this.GetImagePath(this.imageFolder, "NoArticleImage.png");
            }

            return this.GetImagePath(this.imageFolder, image);
        }

        /// <summary>
        /// Gets the image path.
        /// </summary>
        /// <param name="folder">The good device case.</param>
        /// <param name="imageFileName">The good device case path.</param>
        /// <returns>Path including file name.</returns>
        /// <exception cref="XmlProductServiceException">
        /// ImagePath could not be found
        /// or
        /// This filename does not exists.
        /// </exception>
        public string GetImagePath(string folder, string imageFileName)
        {
            // Names of length 0 or 1 are rejected before any file system access.
            if (imageFileName == null || imageFileName.Length <= 1)
            {
                throw new XmlProductServiceException("ImagePath could not be found");
            }

            string imagePath = Path.Combine(this.GetLocation(), folder, imageFileName);
            if (System.IO.File.Exists(imagePath))
            {
                return imagePath;
            }

            GLog.Warning(this, "File '" + imagePath + "' could not be found directly. Recursive search starts.");
            // The folder and file name are concatenated directly, so the folder must end with a
            // separator, as imageFolder does.
            imagePath = this.imageResourceService.FindArticlePath(folder + imageFileName);

            if (System.IO.File.Exists(imagePath))
            {
                return imagePath;
            }

            // Thrown when neither the direct path nor the recursive search finds a file.
            throw new XmlProductServiceException("This filename does not exist.");
        }

        /// <summary>
        /// Gets the  limits.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        /// Returns an <see cref="IEnumerable{T}" /> containing limits as <see cref="PropertyGridItem" />.
        /// </returns>
        public IEnumerable<PropertyGridItem> GetLimits(DeviceFamily deviceFamily, DeviceType deviceType)
        {
            return this.xmlService.GetLimits(deviceFamily, deviceType);
        }

        /// <summary>
        /// Get the migration upgrades whose source and target are articles.
        /// </summary>
        /// <returns>Returns all migration upgrades between articles.</returns>
        public IEnumerable<MigrationUpgrade> GetMigrationUpgrades()
        {
            // Only upgrades whose source and target are both articles are returned.
            return this.deviceMigrationService.GetUpgrades().Where(u => this.IdIsArticle(u.Source) && this.IdIsArticle(u.Target));
        }

        /// <summary>
        /// Gets the MLFB by GSD identifier.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="gsdId">The GSD identifier.</param>
        /// <returns>
        /// string.
        /// </returns>
        public string GetMlfbByGsdId(string deviceType, string gsdId)
        {
            // The id is kept as a string so that leading zeros survive the lookup.
            var idList = this.databaseService.GetIdByPropertyKeyPropertyValueForDeviceType(deviceType, "GsdId", gsdId, false).ToList(); // if we use long the leading zeros will not be taken
            if (idList.Any())
            {
                return idList.FirstOrDefault();
            }

            idList = this.databaseService.GetIdByPropertyKeyPropertyValueForDeviceType(deviceType, "GsdIdCurrent", gsdId, false).ToList();
            if (idList.Any())
            {
                return idList.FirstOrDefault();
            }

            // The lookup order is GsdId, then GsdIdCurrent, then GsdIdProfibus. The last step may
            // return null.
            return this.databaseService.GetIdByPropertyKeyPropertyValueForDeviceType(deviceType, "GsdIdProfibus", gsdId, false).FirstOrDefault();
        }

        /// <summary>
        /// Gets the MLFB by gsd id blanked.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="gsdId">The gsd identifier.</param>
        /// <returns>
        /// string.
        /// </returns>
        public string GetMlfbByGsdIdBlanked(string deviceType, string gsdId)
        {
            // Same order as GetMlfbByGsdId, with the blanked comparison flag set.
            var idList = this.databaseService.GetIdByPropertyKeyPropertyValueForDeviceType(deviceType, "GsdId", gsdId, true).ToList();
            if (idList.Any())
            {
                return idList.FirstOrDefault();
            }

            idList = this.databaseService.GetIdByPropertyKeyPropertyValueForDeviceType(deviceType, "GsdIdCurrent", gsdId, true).ToList();
            if (idList.Any())
            {
                return idList.FirstOrDefault();
            }

            return this.databaseService.GetIdByPropertyKeyPropertyValueForDeviceType(deviceType, "GsdIdProfibus", gsdId, true).FirstOrDefault();
        }

        /// <summary>
        /// Get the MLFB number for a specific IPC device type id.
        /// </summary>
        /// <param name="deviceTypeId">The device type id.</param>
        /// <returns>The IPC MLFB number.</returns>
        public string GetMlfbByIpcDeviceType(string deviceTypeId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the network interface properties.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="networkInterface">The network interface.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> of network interface properties.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// mlfb
        /// or
        /// networkInterface
        /// or
        /// deviceType.
        /// </exception>
        public NetworkInterfaceProperties GetNetworkInterfaceProperties(string mlfb, NetworkInterface networkInterface, string deviceType)
        {
            ArgumentNullException.ThrowIfNull(mlfb);
            ArgumentNullException.ThrowIfNull(networkInterface);
            ArgumentNullException.ThrowIfNull(deviceType);

            // "OtherDevice" is answered from the interface itself, without a database lookup.
            if (deviceType == "OtherDevice")
            {
                return GetOtherDeviceNetworkInterfaceProperties(networkInterface);
            }

            if (this.IsIpcDeviceType(deviceType))
            {
                return GetIpcNetworkInterfaceProperties(deviceType, mlfb, networkInterface.Name);
            }

            // "SizerDriveSystem" interfaces are stored under the device type, not under the MLFB.
            if ("SizerDriveSystem" == deviceType)
            {
                return this.databaseService.GetNetworkInterfaceProperties(deviceType, networkInterface.Name);
            }

            return this.databaseService.GetNetworkInterfaceProperties(mlfb, networkInterface.Name);
        }

        /// <summary>
        /// Gets the network interface with network ports.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>IEnumerable of NetworkInterface connectors.</returns>
        public Dictionary<NetworkInterface, IEnumerable<Port>> GetNetworkInterfacesWithNetworkPorts(string mlfb)
        {
            ArgumentNullException.ThrowIfNull(mlfb);
            var interfaces = this.databaseService.GetNetworkInterfacesWithNetworkPorts(mlfb);
            // Falls back to the data source when the database knows no interfaces for the MLFB.
            if (!interfaces.Any())
            {
                interfaces = this.dataSource.GetNetworkInterfaces(mlfb).ToList();
            }

            var connectors = new Dictionary<NetworkInterface, IEnumerable<Port>>();
            foreach (var ni in interfaces)
            {
                var ports = new List<Port>();
                // Copies each interface so that its ports point to the new instance used as the
                // dictionary key.
                var networkInterface = new NetworkInterface(ni.Name, ni.NetworkType, ni.Sort, ni.IsVirtual);
                ports.AddRange(ni.Ports.Select(np => new Port(np.Name, networkInterface, np.PlugTypeGroup, np.Sort, null)));
                connectors.Add(networkInterface, ports);
            }

            return connectors;
        }

        /// <summary>
        /// Get the parent device family to a given device type id.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns>The parent <see cref="DeviceFamily" />.</returns>
        public DeviceFamily GetParentDeviceFamily(string deviceTypeId)
        {
            return this.databaseService.GetDeviceFamily(deviceTypeId);
        }

        /// <summary>
        /// Gets the possible racks for mlfb with device type.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        /// The possible racks for mlfb.
        /// </returns>
        public Dictionary<string, string> GetPossibleRacksForMlfbWithDeviceType(string mlfb, string deviceType = null)
        {
            return this.databaseService.GetRacksForMlfb(mlfb, deviceType);
        }

        /// <summary>
        /// Gets the product status.
        /// </summary>
        /// <param name="mlfbs">The mlfbs.</param>
        /// <returns>The corresponding ProductStatus objects.</returns>
        public IEnumerable<ProductStatus> GetProductStatus(IEnumerable<string> mlfbs)
        {
            var productStatusList = new List<ProductStatus>();
            foreach (var mlfb in mlfbs)
            {
                // Status resolution order is: existing in the ApplicationIde edition, then an
                // exact substitute, then a wildcard substitute, then "unknown".
                if (this.CheckMlfbExists(mlfb, EditionsFilterMode.Use))
                {
                    var productStatus = new ProductStatus(mlfb, null, "active");
                    productStatusList.Add(productStatus);
                }
                else
                {
                    var productStatusSubstitute = this.databaseService.GetSubstituteById(mlfb);
                    if (productStatusSubstitute != null)
                    {
                        var productStatus = new ProductStatus(mlfb, productStatusSubstitute.Item1, productStatusSubstitute.Item2);
                        productStatusList.Add(productStatus);
                    }
                    else
                    {
                        // Wildcard substitutes are compared character by character with '.' as the
                        // wildcard.
                        var productStatus = this.GetProductStatusMlfbExistsInSubstituteWildCards(mlfb, MlfbSubstituteWildCard);
                        if (productStatus != null)
                        {
                            productStatus = new ProductStatus(productStatus.OriginalMlfb, productStatus.SubstituteMlfb, productStatus.Flag);
                            productStatusList.Add(productStatus);
                        }
                        else
                        {
                            productStatus = new ProductStatus(mlfb, null, "unknown");
                            productStatusList.Add(productStatus);
                        }
                    }
                }
            }

            return productStatusList;
        }

        /// <summary>
        /// Returns a list of substitutes for the specified flag
        /// </summary>
        /// <param name="substituteFlag">the substitute flag</param>
        /// <returns>a list of substitutes for the specified flag</returns>
        public IEnumerable<IProductStatus> GetProductStatus(string substituteFlag)
        {
            // The result is filtered again, so only exact flag matches come back.
            return this.databaseService.GetSubstituteByFlags(substituteFlag.Yield()).Where(substitute => substitute.Flag == substituteFlag);
        }

        /// <summary>
        /// Gets the product status by MLFB.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="wildCard">The wildCard.</param>
        /// <returns>The corresponding ProductStatus object.</returns>
        public ProductStatus GetProductStatusMlfbExistsInSubstituteWildCards(string mlfb, char wildCard)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return null;
            }

            var substitutes = this.databaseService.GetSubstitutesByWildCard(wildCard);
            var substitute = false;
            // A wildcard substitute matches only when both MLFBs have the same length and every
            // character is either equal or the wildcard in the original. For example, with
            // wildcard '.', the original "6AB.1" matches "6ABX1" but not "6ABX12" or "6ACX1".
            foreach (var (originalMlfb, substituteMlfb, substituteFlag) in substitutes)
            {
                if (mlfb.Length != originalMlfb.Length)
                {
                    continue;
                }

                for (var i = 0; i < originalMlfb.Length; i++)
                {
                    // A mismatch at a non-wildcard position rejects this substitute entry and
                    // moves on to the next one.
                    if (mlfb[i] != originalMlfb[i] && originalMlfb[i] != wildCard)
                    {
                        substitute = false;
                        break;
                    }

                    // The result is returned only at the last character, after every earlier
                    // position has passed. The first matching substitute in database order wins.
                    if (i == (originalMlfb.Length - 1) && substitute)
                    {
                        return new ProductStatus(mlfb, substituteMlfb, substituteFlag);
                    }

                    // Marks that at least one position has passed. The last-index check above
                    // relies on this flag.
                    substitute = true;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets all properties from all identifiables in the set.
        /// </summary>
        /// <param name="identifiables">A list of MLFB numbers that should be examined.</param>
        /// <param name="currentFilterProperties">The properties to restrict the result to; all properties if empty.</param>
        /// <param name="includeTechnicalData">Flag, if not found should be searched in technical data</param>
        /// <returns>
        /// All properties with their value in the form IdentifiableKeyValuePair.
        /// </returns>
        public IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> GetPropertiesFromIdentifiables(IEnumerable<string> identifiables, IEnumerable<string> currentFilterProperties, bool includeTechnicalData = false)
        {
            // Despite its name, the set lists the keys to keep. An empty set keeps every property.
            var excludeProperties = new HashSet<string>(currentFilterProperties);
            var hasPropertiesToExclude = excludeProperties.Any();
            var properyList = new List<IdentifiableKeyValuePair<string, string, ValueWithUnit>>();
            foreach (var identifiable in identifiables)
            {
                foreach (var (propertyKey, propertyValue) in this.databaseService.GetPropertiesById(identifiable, includeTechnicalData))
                {
                    if (!hasPropertiesToExclude || excludeProperties.Contains(propertyKey))
                    {
                        properyList.Add(new IdentifiableKeyValuePair<string, string, ValueWithUnit>(identifiable, propertyKey, propertyValue));
                    }
                }
            }

            return properyList;
        }

        /// <summary>
        /// Get the first value of a property by its key in database, or item if no item found or null if item is not an article.
        /// </summary>
        /// <param name="id">The id of the object that must be analyze.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <param name="includeTechnicalData">Flag, if not found should be searched in technical data</param>
        /// <returns> The value of a specific property as <see cref="ValueWithUnit" />.</returns>
        public ValueWithUnit GetPropertyValueById(string id, string propertyKey, bool includeTechnicalData = false)
        {
            return this.databaseService.GetFirstOrDefaultPropertiesValue(id, propertyKey, includeTechnicalData);
        }

        /// <summary>
        /// Get the receiver sensitivity as value of type <see cref="double" />.
        /// </summary>
        /// <param name="iEeeStandard">standard ieee.</param>
        /// <param name="dataRate">data rate selected.</param>
        /// <param name="frequency">The MHz.</param>
        /// <param name="channelWidth">Width of the selected channel.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="guardInterval">The guard interval.</param>
        /// <returns>The receiver sensitivity as double.</returns>
        public double GetReceiverSensitivity(string iEeeStandard, string dataRate, long frequency, string channelWidth, string mlfb, int? guardInterval)
        {
            var dataTable = CsvHelper.GetCsvContentDataRate(this.csvResourceService, this, iEeeStandard, mlfb);
            var columnNameReceiverSensitivity = IWlanDataHelper.GetReceiverSensitivityColumnName(iEeeStandard, channelWidth, frequency);
            var columnNameDataRate = IWlanDataHelper.GetDataTransferRateColumnName(iEeeStandard, channelWidth, guardInterval);

            // The same lookup pattern as for transmit power. A missing rate or sensitivity cell
            // returns 0.
            var receiverSensitivity = dataTable.AsEnumerable().FirstOrDefault(s => s.Field<string>(columnNameDataRate) == dataRate)?.Field<string>(columnNameReceiverSensitivity);

            if (receiverSensitivity == null)
            {
                return 0;
            }

            return InvariantCultureConverter.StringToDouble(receiverSensitivity);
        }

        /// <summary>
        /// Gets the search result for catalog.
        /// </summary>
        /// <param name="deviceTypeId">The device type id.</param>
        /// <param name="text">The text to search.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>A list of catalog item postions that matching the given text.</returns>
        public List<string> GetSearchCatalogItemResult(string deviceTypeId, string text, CultureInfo culture)
        {
            return this.databaseService.SearchInCatalog(deviceTypeId, text, culture, false);
        }

        /// <summary>
        /// Gets the selected IPC options.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Returns the MLFB of all selected IPC options divided by newline.</returns>
        public string GetSelectedIpcOptions(string id)
        {
            var ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
            var applicationSettings = ServiceLocator.Current.GetInstance<IAppSettingsExtension>();
            var ipcStructure = ipcService.GetIpcTypeStructure(id, applicationSettings.IpcCapdFilePath);

            // An unknown IPC type gives null instead of an empty string.
            if (ipcStructure == null)
            {
                return null;
            }

            var allOptions = ipcService.GetIpcOptions(ipcStructure);

            var selectedOptions = string.Empty;

            foreach (var ipcOption in allOptions)
            {
                // More than one selected value within one option makes SingleOrDefault throw.
                var selectedOption = ipcOption.Value.SingleOrDefault(o => o is OptionListValue && ((OptionListValue)o).Selected);

                if (selectedOption != null)
                {
                    // Each selected option is prefixed with a newline, so a non-empty result
                    // starts with a newline. With no selection the result is an empty string.
                    selectedOptions = selectedOptions + Environment.NewLine + selectedOption.GetProperty("Value");
                }
            }

            return selectedOptions;
        }

        /// <summary>
        /// Gets the slot assignment.
        /// </summary>
        /// <param name="articleMlfb">The article mlfb.</param>
        /// <returns>IEnumerable of SlotTypes</returns>
        public IEnumerable<SlotType> GetSlotAssignment(string articleMlfb)
        {
            if (string.IsNullOrEmpty(articleMlfb))
            {
                return null;
            }

            return this.databaseService.GetSlotAssignmentByMlfb(articleMlfb);
        }

        /// <summary>
        /// Get a slot info item form a specific device type and a specific slot.
        /// </summary>
        /// <param name="deviceTypeId">The device type id.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>Returns the <see cref="SlotInfo"/> for the slot which matches the given information.</returns>
        public SlotInfo GetSlotInfo(string deviceTypeId, Slot slot)
        {
            var slotType = this.GetSlotType(deviceTypeId, slot);
            if (slotType == null)
            {
                return null;
            }

            return this.databaseService.GetSlotInfo(slotType.SlotId);
        }

        /// <summary>
        /// Gets the slot type.
        /// </summary>
        /// <param name="deviceTypeId">The device type id.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>Returns the <see cref="SlotType"/> for the slot which matches the given information.</returns>
        public SlotType GetSlotType(string deviceTypeId, Slot slot)
        {
            // Only a slot whose source is an Article has slot types. Any other source gives null.
            var mountedArticle = slot.Source as Article;
            if (mountedArticle == null)
            {
                return null;
            }

            var rackType = (mountedArticle as Rack)?.RackType;
            var slotTypes = this.databaseService.GetSlotTypes(mountedArticle.Mlfb, deviceTypeId, rackType).ToList();

            // Retries without a rack type when the rack-specific lookup finds nothing.
            if (!slotTypes.Any())
            {
                slotTypes = this.databaseService.GetSlotTypes(mountedArticle.Mlfb, deviceTypeId).ToList();
            }

            // The slot type is matched by position in the rack. No match gives null, which callers
            // treat as "not selectable".
            return slotTypes.FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack);
        }

        /// <summary>
        /// Gets the slot types.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="rackType">Type of the rack.</param>
        /// <returns>
        /// The slot type.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">articleMlfb.</exception>
        public IEnumerable<SlotType> GetSlotTypes(string mlfb, string deviceTypeId, string rackType = null)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new ArgumentNullException(nameof(deviceTypeId));
            }

            var slotTypes = this.databaseService.GetSlotTypes(mlfb, deviceTypeId, rackType).ToList();

            if (slotTypes.Any())
            {
                // Results are ordered by slot position. When nothing is found for the given rack
                // type, the "Central" rack type is tried.
                return slotTypes.OrderBy(st => st.SlotPositionInRack);
            }

            // there are article where the rack is not defined but it is a central rack
            return this.databaseService.GetSlotTypes(mlfb, deviceTypeId, "Central").OrderBy(st => st.SlotPositionInRack);
        }

        /// <summary>
        /// Gets the standard to25 mm migration mapping for a specific mlfb of an article.
        /// </summary>
        /// <param name="moduleMlfb">The module MLFB.</param>
        /// <returns>Returns the matching mapping.</returns>
        public MigrationTargetInfo GetStandardTo25MmMigrationMappingForMlfb(string moduleMlfb)
        {
            return this.standardTo25MmMigrationService.GetMappingForMlfb("Standard", "25mm", moduleMlfb);
        }

        /// <summary>
        /// Gets all technical data from database.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// list of technical datas.
        /// </returns>
        public IEnumerable<Tuple<string, ValueWithUnit>> GetTechnicalDatas(string id)
        {
            return this.databaseService.GetTechnicalDatas(id);
        }

        /// <summary>
        /// Gets the technical structure.
        /// </summary>
        /// <param name="productGroupId">The product group identifier.</param>
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> containing technical structure objects.
        /// </returns>
        public IEnumerable<ITechnicalStructureObject> GetTechnicalStructure(string productGroupId)
        {
            if (string.IsNullOrEmpty(productGroupId))
            {
                return new List<ITechnicalStructureObject>();
            }

            return this.xmlService.GetTechnicalStructure(productGroupId);
        }

        /// <summary>
        /// Gets a culturalized technical text from database.
        /// </summary>
        /// <param name="id">Id of the object.</param>
        /// <param name="culture">Culture information.</param>
        /// <returns>Culturalized Text of a specific object as strig.</returns>
        /// <exception cref="ArgumentNullException">
        /// id
        /// or
        /// culture.
        /// </exception>
        public string GetTechnicalText(string id, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            ArgumentNullException.ThrowIfNull(culture);

            return this.databaseService.GetTechnicalText(id, culture);
        }

        /// <summary>
        /// Gets the technical value text.
        /// </summary>
        /// <param name="valueId">The value identifier.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The technical value text.</returns>
        /// <summary>
        /// Gets the technical value text in the current culture.
        /// </summary>
        public string GetTechnicalValueText(string valueId)
        {
            return GetTechnicalValueText(valueId, this.localeAppComponent.CurrentCulture);
        }

        public string GetTechnicalValueText(string valueId, CultureInfo culture)
        {
            return this.databaseService.GetTechnicalValueText(valueId, culture);
        }

        /// <summary>
        /// Gets a culturalized long version name.
        /// </summary>
        /// <param name="id">Id of the object.</param>
        /// <param name="culture">
        ///   <paramref name="culture" />.
        /// </param>
        /// <returns>
        /// Returns a culturalized long name of an object.
        /// </returns>
        public string GetText(string id, CultureInfo culture)
        {
            return this.databaseService.GetText(id, "Text", culture);
        }

        /// <summary>
        /// Gets the naming.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Short version if found, otherwise a longer fallback
        /// </returns>
        public string GetTextShort(string id, CultureInfo culture)
        {
            var shortText = this.databaseService.GetText(id, "TextShort", culture);

            if (shortText != id)
            {
                return shortText;
            }

            var pluginTitleShort = this.dataSource?.GetArticleTextShort(id, culture);
            if (!string.IsNullOrEmpty(pluginTitleShort))
            {
                return pluginTitleShort;
            }

            return id;
        }

        /// <summary>
        /// Gets a culturalized topic name.
        /// </summary>
        /// <param name="id">Id of the object.</param>
        /// <param name="culture">Culture inforamtion.</param>
        /// <returns>Culturalized topic name as string</returns>
        public string GetTopic(string id, CultureInfo culture)
        {
            return this.databaseService.GetText(id, "Topic", culture);
        }

        /// <summary>
        /// Gets the transmitpower of single channel.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="iEeeStandard">standard ieee.</param>
        /// <param name="wlanChannel">channel list selected.</param>
        /// <param name="dataRate">data rate selected.</param>
        /// <param name="channelWidth">Width of the channel.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="guardInterval">The guard interval.</param>
        /// <returns>Transmitpower as double.</returns>
        public double GetTransmitpowerSingle(string country, string iEeeStandard, int wlanChannel, string dataRate, string channelWidth, string mlfb, int? guardInterval)
        {
            if (string.IsNullOrEmpty(country) || string.IsNullOrEmpty(iEeeStandard) || string.IsNullOrEmpty(dataRate))
            {
                return 0;
            }

            var dataTable = CsvHelper.GetCsvContentDataRate(this.csvResourceService, this, iEeeStandard, mlfb);
            // A frequency of 0, meaning no unique CSV match, still goes into the column name
            // lookup.
            var frequencyOfChannel = this.GetFrequencyOfChannel(country, iEeeStandard, wlanChannel);
            var columnNameTransmitPower = IWlanDataHelper.GetTransmitPowerColumnName(iEeeStandard, channelWidth, frequencyOfChannel);
            var columnNameDataRate = IWlanDataHelper.GetDataTransferRateColumnName(iEeeStandard, channelWidth, guardInterval);

            // The first row with the requested data rate wins. Either column missing from that row
            // gives null, and therefore 0.
            var transmitPower = dataTable.AsEnumerable().FirstOrDefault(s => s.Field<string>(columnNameDataRate) == dataRate)?.Field<string>(columnNameTransmitPower);

            if (transmitPower == null)
            {
                return 0;
            }

            return InvariantCultureConverter.StringToDouble(transmitPower);
        }

        /// <summary>
        /// Gets a specified Unit for a property.
        /// </summary>
        /// <param name="propertyKey">Key of the property.</param>
        /// <returns>
        /// Returns an <see cref="Unit" />.
        /// </returns>
        public Unit GetUnit(string propertyKey)
        {
            return this.databaseService.GetUnit(propertyKey);
        }

        /// <summary>
        /// Determines whether a specified catalog position has children or not.
        /// </summary>
        /// <param name="catalogItem">The catalog position.</param>
        /// <param name="predicate">The predicate function.</param>
        /// <returns>
        ///   <code>True</code> if the specified catalog item one ore more children, <code>False</code> otherwise.
        /// </returns>
        public bool HasChildren(CatalogItem catalogItem, Func<CatalogItem, bool> predicate)
        {
            ArgumentNullException.ThrowIfNull(catalogItem);

            if (predicate == null)
            {
                // A null predicate accepts every filtered child.
                predicate = item => true;
            }

            // Uses the generic filter with no slot, device or graph, so only item-based filters
            // apply.
            return this.GetFilteredItems(null, null, null, catalogItem).Any(item => predicate(item));
        }

        /// <summary>
        /// Determines whether the specified parent catalog item has one or more child items.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="catalogPosition">The catalogPosition.</param>
        /// <returns>
        ///   <c>true</c> if the specified catalog position has children; otherwise, <c>false</c>.
        /// </returns>
        public bool HasChildren(string deviceTypeId, string catalogPosition)
        {
            return this.databaseService.HasChilds(deviceTypeId, catalogPosition);
        }

        /// <summary>
        /// Determines whether the specified parent catalog item has one or more child items.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="catalogItems">The catalog items.</param>
        /// <param name="catalogPosition">The catalog position.</param>
        /// <returns>
        ///   <c>true</c> if the specified catalog position has children; otherwise, <c>false</c>.
        /// </returns>
        public bool HasChildren(string deviceTypeId, IEnumerable<CatalogItem> catalogItems, string catalogPosition)
        {
            return this.HasChildren(deviceTypeId, catalogPosition);
        }

        /// <summary>
        /// Determines whether the specified ID has a specified property, specified by its key.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="key">The key of the property.</param>
        /// <returns>
        ///   <c>true</c> if the specified ID has a specific property; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// id
        /// or
        /// key.
        /// </exception>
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

            return this.databaseService.HasProperty(id, key);
        }

        /// <summary>
        /// Checks whether a device type has rack information.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        ///   <c>true</c> if the specified device type has rack information; otherwise, <c>false</c>.
        /// </returns>
        public bool HasRackInformation(string mlfb, string deviceType)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(deviceType))
            {
                throw new ArgumentNullException(nameof(deviceType));
            }

            return this.databaseService.HasSlotTypes(mlfb, deviceType);
        }

        /// <summary>
        /// Determines whether the identifier is a defined article group
        /// </summary>
        /// <param name="id">The identifier</param>
        /// <returns>
        ///   <c>true</c> if the specified MLFB has an article; otherwise, <c>false</c>.
        /// </returns>
        public bool IdIsArticle(string id)
        {
            return this.databaseService.IsIdArticle(id);
        }

        /// <summary>
        /// Determines whether the specified MLFB is an IPC.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>
        ///   <c>true</c> if the specified MLFB is an IPC; otherwise, <c>false</c>.
        /// </returns>
        public bool IsIpc(string mlfb)
        {
            if (this.IsDefinitelyNoIpc(mlfb))
            {
                return false;
            }

            var ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
            var ipcFamilyStructure = ipcService.GetIpcFamilyStructure();
            var ipcStructure = ipcService
                .GetIpcTypes(ipcFamilyStructure)
                .Select(ipcType => ipcService.GetIpcTypeStructure(ipcType.Name))
                .FirstOrDefault(ipcStructure => ipcService.PreSelectIpcOptions(ipcStructure, mlfb, false));
            if (ipcStructure == null)
            {
                // With this 3rd party library we were unable to parse the MLFB into a valid IPC structure.
                // It is possible that this is still an IPC and will be flaged as one
                return false;
            }

            // Evaluated again on the structure found, and that result decides.
            return ipcService.PreSelectIpcOptions(ipcStructure, mlfb, false);
        }

        /// <summary>
        /// Determines whether the specified device type is an IPC.
        /// </summary>
        /// <param name="deviceTypeId">The device type.</param>
        /// <returns>
        ///   <c>true</c> if the specified MLFB is an IPC; otherwise, <c>false</c>.
        /// </returns>
        public bool IsIpcDeviceType(string deviceTypeId)
        {
            // An IPC device type is any type of the "Ipc" family within the ApplicationIde
            // edition.
            return this.GetDeviceTypeIds(new DeviceFamily("Ipc"), EditionsFilterMode.Use).Contains(deviceTypeId);
        }

        /// <summary>
        /// Determines whether the specified device type is an configurable IPC.
        /// </summary>
        /// <param name="deviceTypeId">The device type.</param>
        /// <returns>
        ///   <c>true</c> if the specified <paramref name="deviceTypeId"/> is a configurable IPC device type; otherwise, <c>false</c>.
        /// </returns>
        public bool IsConfigurableIpcDeviceType(string deviceTypeId)
        {
            // "IndustrialFlatPanel" is an IPC type but is never configurable.
            return IsConfigurable(deviceTypeId) && this.IsIpcDeviceType(deviceTypeId);

            bool IsConfigurable(string typeId) => typeId != "IndustrialFlatPanel";
        }

        /// <summary>
        /// Determines whether article is member of the article group specified by groupName.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>
        ///   <c>true</c> if [is member of article group] [the specified MLFB]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMemberOfArticleGroup(string mlfb, string groupName)
        {
            if (string.IsNullOrEmpty(mlfb) || string.IsNullOrEmpty(groupName))
            {
                return false;
            }

            return this.groupService.IsMemberOfGroup(mlfb, groupName) || this.nonPersistentProductService.IsMemberOfArticleGoup(mlfb, groupName);
        }

        /// <summary>
        /// Determines whether the specified MLFB is member of the devicetype specified by deviceTypeId.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="deviceTypeId">Type of the device.</param>
        /// <returns>
        ///   <c>true</c> if [is member of device type] [the specified MLFB]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMemberOfDeviceType(string mlfb, string deviceTypeId)
        {
            return this.databaseService.IsMemberOfDeviceType(mlfb, deviceTypeId);
        }

        /// <summary>
        /// Try get a item of the catalog.
        /// </summary>
        /// <param name="childId">Id of the child.</param>
        /// <param name="preferedDeviceFamily">The prefered device family.</param>
        /// <param name="catalog">The catalog.</param>
        /// <returns>An <see cref="CatalogItem" />.</returns>
        /// <exception cref="ArgumentNullException">
        /// childId
        /// or
        /// catalog.
        /// </exception>
        public CatalogItem TryFindCatalogItem(string childId, string preferedDeviceFamily, CatalogItem catalog)
        {
            if (string.IsNullOrEmpty(childId))
            {
                throw new ArgumentNullException(nameof(childId));
            }

            ArgumentNullException.ThrowIfNull(catalog);

            var catalogItems = this.databaseService.GetCatalogItemsById(catalog, childId, this.localeAppComponent.CurrentCulture).ToList();

            if (!catalogItems.Any())
            {
                return null;
            }

            // The Simulation edition filter is applied after the empty check, so this can still
            // end as null below.
            catalogItems = EditionsServiceHelper.ApplyEditionsFilterForCatalogItem(catalogItems, EditionsFilterMode.Use, this.editionsService).ToList();

            if (string.IsNullOrEmpty(preferedDeviceFamily))
            {
                if (!this.editionsService.IsAppModuleHidden("SolutionNavigation.Dc24VConfigurator"))
                {
                    return catalogItems.FirstOrDefault();
                }

                // When the 24 V configurator module is hidden, its navigation item is never
                // returned.
                return catalogItems.FirstOrDefault(catalogItem => catalogItem.Id != "GoToDc24VoltCommand");
            }

            if (!this.editionsService.IsAppModuleHidden("SolutionNavigation.Dc24VConfigurator"))
            {
                return catalogItems.FirstOrDefault(catalogItem =>
                {
                    var deviceFamily = TryGetDeviceFamily(catalogItem);
                    if (null == deviceFamily)
                    {
                        return false;
                    }

                    // When the 24 V module is shown, only items inside the preferred family
                    // qualify.
                    return deviceFamily.Name == preferedDeviceFamily;
                });
            }

            return catalogItems.FirstOrDefault(catalogItem =>
                {
                    var deviceFamily = TryGetDeviceFamily(catalogItem);
                    if (null == deviceFamily)
                    {
                        // Items outside any device family still qualify when a preferred family is
                        // given, provided the 24 V item is hidden.
                        return catalogItem.Id != "GoToDc24VoltCommand";
                    }

                    return catalogItem.Id != "GoToDc24VoltCommand" && deviceFamily.Name == preferedDeviceFamily;
                });
        }

        /// <summary>
        /// Determines if the provided device is a plugin device.
        /// </summary>
        /// <param name="device">A device object to analyze.</param>
        /// <returns>
        ///   <c>true</c> if device is a plugin device, <c>false</c> otherwise.
        /// </returns>
        public bool IsPluginDevice(Device device)
        {
            return this.pluginDeviceAnalyzer.IsPluginDevice(device);
        }

        /// <summary>
        /// Determines whether the provided id is found in the id ignore csv file.
        /// </summary>
        /// <param name="id">The identifier</param>
        /// <returns>
        /// true, if the id is not available anywhere else in the catalog.
        /// </returns>
        public bool IsIdUsable(string id)
        {
            // Empty ids are always usable. Any other id is unusable when it appears in the ignored
            // ids set loaded at construction.
            if (string.IsNullOrEmpty(id))
            {
                // Don't print log output as this is valid for properties of type boolean. (IsExtension, IsCentral, etc.)
                return true;
            }

            return !this._ignoredIds.Contains(id);
        }

        /// <summary>
        /// Gets the xml properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="ofContext">Of context.</param>
        /// <returns>
        /// <see cref="IEnumerable{T}" /> of <see cref="PropertyGridItem" />.
        /// </returns>
        public IEnumerable<PropertyGridItem> GetXmlProperties(DeviceFamily deviceFamily, DeviceType deviceType, string ofContext)
        {
            return this.xmlService.GetProperties(deviceFamily, deviceType, ofContext);
        }

        /// <summary>
        /// Gets the safety reaction times based on the Mlfb number.
        /// </summary>
        /// <param name="mlfb">The Mlfb number.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> of all valid combinations of supply voltages and reaction times.</returns>
        public IEnumerable<FailsafeTimingItem> GetSafetyReactionItems(string mlfb)
        {
            return this.cacheAppComponent.FailsafeTimingItemCache.ItemsFor(mlfb);
        }

        /// <inheritdoc/>
        public IEnumerable<Tuple<string, string>> GetGroups(string mlfb) => this.databaseService.GetGroups(mlfb);

        /// <inheritdoc/>
        public IEnumerable<Tuple<string, string, ValueWithUnit>> GetAllPropertyItems(string mlfb) => this.databaseService.GetAllPropertyItems(mlfb);

        /// <summary>
        /// Extends the decision graph with the decisions of the given device type.
        /// </summary>
        /// <param name="decisionGraph">The decision graph to extend.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns><c>true</c> if the graph was extended; otherwise, <c>false</c>.</returns>
        public bool ExtendDecisionGraph(IDecisionGraph decisionGraph, string deviceType)
        {
            try
            {
                var deviceFamily = this.GetDeviceFamily(deviceType);
                var newGraph = this.xmlService.GetExtendDecisionGraphForDeviceType(deviceFamily, new DeviceType(deviceType, deviceFamily));

                // Only the subgraphs below the first root node are added.
                foreach (var node in newGraph.GetNodesFromOutgoingEdges(newGraph.RootNodes.FirstOrDefault()))
                {
                    ((IGraph)decisionGraph).AddSubGraph(new DecisionGraphFactory(), newGraph.CreateSubGraphFromOutgoingEdges(node), decisionGraph.GetDeviceFamily());
                }

                return true;
            }
            catch (Exception e)
            {
                // Any failure while extending is logged and reported as false. The graph may
                // already hold subgraphs added before the failure.
                GLog.Warning(this, e);
                return false;
            }
        }

        /// <summary>
        /// Evaluates if the pluggable accessory can be selected.
        /// </summary>
        /// <param name="mlfb">The module </param>
        /// <param name="currentSelectionStatus">The current selection status.</param>
        /// <returns>
        ///   <c>true</c> if the article can be selected; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowPluggableAccessory(string mlfb, bool currentSelectionStatus)
        {
            // Only articles of type "A" are checked for the "PluggableAccessory" group. Other
            // types keep the selection status the caller passed in.
            if (this.GetArticleType(mlfb) != "A")
            {
                return currentSelectionStatus;
            }

            return this.groupService.GetGroupNames(mlfb).Contains("PluggableAccessory");
        }

        /// <summary>
        /// Evaluates if the specified part can be selected in an ET200 AL slot.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>True if interface modules go to slot "0" and other parts to other slots.</returns>
        private bool AllowToSelectSlotEt200Al(Slot slot, string mlfb)
        {
            var isInterface = this.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
            // This reads as (slot.Name == "0") == isInterface. An interface module is allowed only
            // on slot "0", and any other article only on slots other than "0".
            return slot.Name == "0" == isInterface;
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a ET200 decentral setup based on motor feeder parts.
        /// </summary>
        /// <param name="mlfb">The mlfb of the selected part.</param>
        /// <param name="currentSelectionStatus">The flag, showing possibility of selection of default, based on restrictions or selection instructiion.</param>
        /// <returns>True if the part can be selected, otherwise false.</returns>
        private bool AllowToSelectSlotEt200M(string mlfb, bool currentSelectionStatus)
        {
            // Same rule as AllowPluggableAccessory, but group membership also counts
            // non-persistent products.
            if (this.GetArticleType(mlfb) != "A")
            {
                return currentSelectionStatus;
            }

            return this.IsMemberOfArticleGroup(mlfb, "PluggableAccessory");
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a ET200 Pro decentral setup.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="currentSelectionStatus">The current SelectionStatus.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is et200pro; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowToSelectSlotEt200Pro(Slot slot, string mlfb, bool currentSelectionStatus)
        {
            if (this.IsMemberOfArticleGroup(mlfb, "CommunicationModule"))
            {
                // Communication modules are allowed only from slot position 2 upward.
                return slot.SlotPositionInRack > 1;
            }

            return this.AllowPluggableAccessory(mlfb, currentSelectionStatus);
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a ET200 S setup.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="currentSelectionStatus">The current selection status.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is et200s; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowToSelectSlotEt200S(Slot slot, string mlfb, bool currentSelectionStatus)
        {
            if (this.IsMemberOfArticleGroup(mlfb, "CommunicationModule"))
            {
                return slot.SlotPositionInRack > 1;
            }

            if (this.IsMemberOfArticleGroup(mlfb, "Interfacemodule"))
            {
                // Interface modules are allowed only at slot position 0, and power modules from
                // position 1 upward.
                return slot.SlotPositionInRack == 0;
            }

            if (this.IsMemberOfArticleGroup(mlfb, "Powermodule"))
            {
                return slot.SlotPositionInRack >= 1;
            }

            if (this.IsMemberOfArticleGroup(mlfb, "ElectronicModule") ||
                this.IsMemberOfArticleGroup(mlfb, "FunctionModule") ||
                this.IsMemberOfArticleGroup(mlfb, "Reservemodule"))
            {
                // Electronic, function and reserve modules are allowed from slot position 2
                // upward.
                return slot.SlotPositionInRack >= 2;
            }

            return this.AllowPluggableAccessory(mlfb, currentSelectionStatus);
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a ET200 SP setup.
        /// This is the Device ET200 SP with BusAdapter 4.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="currentSelectionStatus">The current selection status.</param>
        /// <param name="graph">The graph.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is et200sp; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowToSelectSlotEt200Sp(Slot slot, string mlfb, bool currentSelectionStatus, ISolutionGraph graph)
        {
            // BusAdapter not allowed on slot
            if (this.IsMemberOfArticleGroup(mlfb, "BusAdapter"))
            {
                return false;
            }

            // Articles also listed for ET200_AL are allowed only in an extension rack. No rack
            // found means not allowed.
            var supportsEt200Al = this.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.Use).Any(deviceType => deviceType.Equals("ET200_AL", StringComparison.Ordinal));
            if (supportsEt200Al)
            {
                var rack = slot.GetRack(graph);

                // Not possible to plug-in AL modules into first slot of central rack
                return null != rack && rack.RackType == "Extension";
            }

            return this.AllowPluggableAccessory(mlfb, currentSelectionStatus);
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a ET200 SP HA setup.
        /// This is the Device ET200 SP with BusAdapter 4 (HA).
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="currentSelectionStatus">The current selection status.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is et200sp; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowToSelectSlotEt200SpHa(string mlfb, bool currentSelectionStatus)
        {
            // BusAdapter not allowed on slot
            if (this.IsMemberOfArticleGroup(mlfb, "BusAdapter"))
            {
                return false;
            }

            return this.AllowPluggableAccessory(mlfb, currentSelectionStatus);
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a 1500 setup.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="currentSelectionStatus">The current selection status.</param>
        /// <param name="deviceTypeId">The device type.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is S71500; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowtoSelectSlotS71500(Slot slot, string mlfb, bool currentSelectionStatus, string deviceTypeId)
        {
            // Only CPUs are checked against the slot assignment. Everything else follows the
            // pluggable accessory rule.
            if (this.IsMemberOfArticleGroup(mlfb, "Cpu"))
            {
                return this.AllowToSelectSlotWithSlotAssignment(slot, mlfb, deviceTypeId);
            }

            return this.AllowPluggableAccessory(mlfb, currentSelectionStatus);
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a DALRILIN 3RB2 setup.
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        private static bool AllowToSelectSlotDALRILIN3RB2()
        {
            return true;
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a Sentron setup.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the specified device is Sentron; otherwise, <c>false</c>.
        /// </returns>
        private static bool AllowToSelectSlotSentron()
        {
            return true;
        }

        /// <summary>
        /// Evaluates if the specified drive or motor can be selected.
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        private static bool AllowToSelectDrives()
        {
            return true;
        }

        /// <summary>
        /// Evaluates if other external articles can be selected.
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        private static bool AllowToSelectOtherExternalArticles()
        {
            return true;
        }

        /// <summary>
        /// Evaluates if the specified device is a DALRILIN ACT Configurator
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the the specified device is a DALRILIN ACT Configurator; otherwise, <c>false</c>.
        /// </returns>
        private static bool AllowToSelectDalrilinAct()
        {
            return true;
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in a Sitop PSU 8600 setup.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is Sitop PSU 8600; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowToSelectSlotSitopPsu8600(Slot slot, string mlfb, ISolutionGraph solutionGraph)
        {
            // The rack returned for the slot must not be null, because its RackType is read
            // directly.
            var rackType = solutionGraph.GetRack(slot).RackType;

            var isBatteryModule = this.IsMemberOfArticleGroup(mlfb, "SitopPsu8600BatteryModule");
            // In an extension rack, only battery modules are allowed.
            if (rackType == "Extension")
            {
                return isBatteryModule;
            }

            var isMainModule = this.IsMemberOfArticleGroup(mlfb, "SitopPsu8600MainModule20A") || this.IsMemberOfArticleGroup(mlfb, "SitopPsu8600MainModule40A");

            // && binds tighter than ||. A main module fits only slot position 0, other modules fit
            // only the other positions, and a battery module never fits a central rack.
            return (isMainModule && slot.SlotPositionInRack == 0 ||
                    !isMainModule && slot.SlotPositionInRack != 0) && !isBatteryModule;
        }

        /// <summary>
        /// Evaluates if the specified type of device is capable to operate in the specified setup.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceTypeId">The device type.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is the following device; otherwise, <c>false</c>.
        /// </returns>
        private bool AllowToSelectSlotWithSlotAssignment(Slot slot, string mlfb, string deviceTypeId)
        {
            var slotType = this.GetSlotType(deviceTypeId, slot);
            if (slotType == null)
            {
                return false;
            }

            var allowedMlfbslot = this.databaseService.GetSlotAssignment(slotType.SlotId).ToList();
            var contains = allowedMlfbslot.Contains(mlfb);

            // A direct hit in the slot assignment skips the SIPLUS conversion.
            if (contains)
            {
                return true;
            }

            // SIPLUS test
            if (this.productDataProvider.IsFor(mlfb))
            {
                var converted = this.productDataProvider.GetBasedOnMlfb(mlfb);
                if (converted.IsNull)
                {
                    return false;
                }

                mlfb = converted.AsString(null, false);
                contains = allowedMlfbslot.Contains(mlfb);
            }

            return contains;
        }

        /// <summary>
        /// Deserializes the data table.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns>
        /// Deserialized <see cref="DataTable" />.
        /// </returns>
        private KeyValuePair<IdentDataTypes, DataTable> DeserializeDataTable(KeyValuePair<IdentDataTypes, string> arg)
        {
            var dataTable = new DataTable();
            using (var reader = new StringReader(arg.Value))
            {
                // The string is expected to hold DataTable XML including its schema, because
                // ReadXml needs one to create columns.
                dataTable.ReadXml(reader);
                return new KeyValuePair<IdentDataTypes, DataTable>(arg.Key, dataTable);
            }
        }

        /// <summary>
        /// Gets the value of a property from the SIPLUS data provider.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <returns>The property value.</returns>
        private ValueWithUnit CreateSiplusValue(string id, string propertyKey)
        {
            return this.productDataProvider.GetProperty(id, propertyKey);
        }

        /// <summary>
        /// Gets the IPC specific text with the IPC CA file and MLFB ID.
        /// </summary>
        /// <param name="mlfb">The MLFB ID.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns>The article description for the given MLFB.</returns>
        private string GetArticleTextIpc(string mlfb, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            ArgumentNullException.ThrowIfNull(cultureInfo);

            var cache = this.cacheAppComponent.IpcTextCache;
            var key = new TextKey(mlfb, cultureInfo.TwoLetterISOLanguageName, Cyravex.Base.Services.TextTypes.Name.ToString());

            // IPC texts are cached per MLFB and two-letter language, so "de-DE" and "de-AT" share
            // an entry.
            return cache.GetOrAdd(key, () =>
            {
                var name = ServiceLocator.Current.GetInstance<IIpcService>()?.GetLocaleText(mlfb, Cyravex.Base.Services.TextTypes.Name);
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }

                // Falls back to the database text when the IPC service has no short text or is not
                // registered.
                return this.GetIdText(mlfb, cultureInfo);
            });
        }

        /// <summary>
        /// Gets a list of all device types including direct device types and nested device types.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <returns>
        /// Returns all device type ids of a device family as list.
        /// </returns>
        private IEnumerable<string> GetDirectAndNestedDeviceTypes(DeviceFamily deviceFamily)
        {
            return this.databaseService.GetDeviceTypes(deviceFamily, false).Select(dt => dt.Name);
        }

        /// <summary>
        /// Gets the IPC network interface properties.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="interfaceName">Name of the interface.</param>
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> of network interface properties.
        /// </returns>
        private static NetworkInterfaceProperties GetIpcNetworkInterfaceProperties(string deviceType, string mlfb, string interfaceName)
        {
            return ServiceLocator.Current.GetInstance<IIpcService>().GetNetworkInterfacesProperties(deviceType, mlfb).FirstOrDefault(ni => ni.NameInGrafic == interfaceName);
        }

        /// <summary>
        /// Gets the devcie property.
        /// </summary>
        /// <param name="devicefamily">The device family.</param>
        /// <returns>Returns int representing value of the cataglog position of the parsed device type, as in excel file.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// devicefamily
        /// or
        /// lastPosition.
        /// </exception>
        private int GetLastPositionValue(DeviceFamily devicefamily)
        {
            ArgumentNullException.ThrowIfNull(devicefamily);

            if (string.IsNullOrEmpty(devicefamily.CatalogPosition))
            {
                throw new ArgumentNullException(nameof(devicefamily));
            }

            // Only the last segment of the catalog position counts, for example "1.4.12" gives 12.
            // Without a dot, the whole position is parsed.
            var lastDotIndex = devicefamily.CatalogPosition.LastIndexOf(".", StringComparison.Ordinal);
            var lastPosition = devicefamily.CatalogPosition.Substring(lastDotIndex + 1);
            // A position that ends with a dot, such as "1.4.", leaves nothing to parse and is
            // rejected.
            if (string.IsNullOrEmpty(lastPosition))
            {
                throw new XmlProductServiceException("The last position could not be determined. (Full-Position: " + devicefamily.CatalogPosition + ")");
            }

            if (!int.TryParse(lastPosition, out int lastPositionAsInt))
            {
                throw new XmlProductServiceException("The last position could not be parsed to integer. (Position: " + lastPosition + ")");
            }

            return lastPositionAsInt;
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <returns>Returns the relative path to the library data folder.</returns>
        private string GetLocation()
        {
            return this.appAssemblyService.AssemblyDirectory;
        }

        /// <summary>
        /// Gets all MLFB of a given <see cref="EditionsFilterMode"/> and caches the result.
        /// </summary>
        /// <param name="editionsFilterMode">The current <see cref="EditionsFilterMode"/>.</param>
        /// <returns>IEnumerable of string.</returns>
        private HashSet<string> GetMlfbsForEditions(EditionsFilterMode editionsFilterMode)
        {
            // One MLFB set per editions mode is built on first use and kept for the lifetime of
            // the service.
            return this.mlfbsForEditionsCache.GetOrAdd(editionsFilterMode, () => this.CreateMlfbSet(editionsFilterMode));
        }

        private HashSet<string> CreateMlfbSet(EditionsFilterMode editionsFilterMode) => new HashSet<string>(this.ApplyEditionsFilterForMlfb(editionsFilterMode));

        private IEnumerable<string> ApplyEditionsFilterForMlfb(EditionsFilterMode editionsFilterMode)
        {
            var allMlfb = this.databaseService.GetAllMlfbs();
            return EditionsServiceHelper.ApplyEditionsFilterForMlfb(allMlfb, editionsFilterMode, this.editionsService);
        }

        /// <summary>
        /// Gets the other device network interface properties.
        /// </summary>
        /// <param name="networkInterface">The network interface.</param>
        /// <returns>
        /// An <see cref="NetworkInterfaceProperties" />.
        /// </returns>
        private static NetworkInterfaceProperties GetOtherDeviceNetworkInterfaceProperties(NetworkInterface networkInterface)
        {
            var canBeMaster = networkInterface.GetKeyValueAsBool("CanBeMaster");

            int? numberOfSlaves = null;
            // The slave count is set only for AS-Interface masters. Every other case leaves it
            // null.
            if ((networkInterface.NetworkType == "AsInterface") && canBeMaster)
            {
                numberOfSlaves = 62;
            }

            return new NetworkInterfaceProperties(networkInterface.PositionInArticle, networkInterface.NetworkType, canBeMaster, true, numberOfSlaves, default(int?), networkInterface.Name, false, null);
        }

        /// <summary>
        /// Takes a slot from the slot knowledge describing a special device and converts it into human readable information like Rack, Bus or Port
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="cultureInfo">The selected culture.</param>
        /// <returns>The special text or the regular text</returns>
        private string GetSpecialTextFromPattern(string mlfb, CultureInfo cultureInfo)
        {
            // get all matching items
            var slotMatches = this.SpecialTextMatches(mlfb);

            if (!slotMatches.Any())
            {
                return this.GetIdText(mlfb, cultureInfo);
            }

            // get the max of match counts (how long the match string was in the mlfb)
            var maxDotCount = slotMatches.Max(item => item.Item2);

            // select all items that are found unique
            var uniqueMatches = slotMatches.Where(item => item.Item2 == maxDotCount).ToList();
            var firstMatch = uniqueMatches.FirstOrDefault();

            if (null == firstMatch)
            {
                return this.GetIdText(mlfb, cultureInfo);
            }

            // Every remaining match needs at least capture groups 1 and 2. Group 1 supplies the
            // slot number text and group 2 the sort order.
            if (uniqueMatches.Any(item => item.Item1.Groups.Count < 3))
            {
                return this.GetIdText(mlfb, cultureInfo);
            }

            // Special texts are ordered by the length of capture group 2.
            var uniqueMatchesAsOrdered = uniqueMatches.OrderBy(item => item.Item1.Groups[2].Length);

            var slotNumberIds = this.GetIdText(firstMatch.Item1.Groups[1].Value, cultureInfo);

            // The result looks like "<slot text>, <special text 1>, <special text 2>", with the
            // slot text taken from the first match only.
            var slotSpecialIds = uniqueMatchesAsOrdered.Aggregate(slotNumberIds, (current, orderedMatch) => current + ", " + this.GetIdText(orderedMatch.Item3, cultureInfo));

            return slotSpecialIds;
        }

        /// <summary>
        /// Gets the text with device type identifier.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns>The article if device type known.</returns>
        private string GetSpecialTextWithDeviceTypeId(string mlfb, CultureInfo cultureInfo, string deviceTypeId)
        {
            switch (deviceTypeId)
            {
                case "Drives":
                    return this.GetText("DT.DrivesDescription", cultureInfo);

                case "Motors":
                    return this.GetText("DT.MotorsDescription", cultureInfo);

                case "DalrilinActConfigurator":
                    return this.GetSpecialTextFromPattern(mlfb, cultureInfo);

                default:
                    // Device types not listed here show the text of the device type, not of the
                    // article.
                    return this.GetText(deviceTypeId, cultureInfo);
            }
        }

        /// <summary>
        /// Gets the text with device type identifier.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns>The article if device type known.</returns>
        private string GetTextWithDeviceTypeId(string mlfb, CultureInfo cultureInfo, string deviceTypeId)
        {
            // IPC types take precedence over special texts and database texts.
            if (this.IsIpcDeviceType(deviceTypeId))
            {
                return this.GetArticleTextIpc(mlfb, cultureInfo);
            }

            // Only the presence of "DeviceWithSpecialText" matters, not its value.
            if (!this.GetPropertyValueById(deviceTypeId, "DeviceWithSpecialText").IsNull)
            {
                return this.GetSpecialTextWithDeviceTypeId(mlfb, cultureInfo, deviceTypeId);
            }

            if (this.IdIsArticle(mlfb))
            {
                return this.GetIdText(mlfb, cultureInfo);
            }

            // A non-article with its own text returns that text. Otherwise the non-persistent,
            // then plugin texts are tried, and the id text is the last resort.
            var idText = this.GetIdText(mlfb, cultureInfo);
            if (!string.IsNullOrEmpty(idText) && idText != mlfb)
            {
                return idText;
            }

            var nonPersistentArticleText = this.nonPersistentProductService.GetArticleText(mlfb);
            if (!string.IsNullOrEmpty(nonPersistentArticleText))
            {
                return nonPersistentArticleText;
            }

            var pluginTitle = this.dataSource?.GetArticleText(mlfb, cultureInfo);
            if (!string.IsNullOrEmpty(pluginTitle))
            {
                return pluginTitle;
            }

            return idText;
        }

        /// <summary>
        /// Gets the text without device type identifier.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns>The article if device type known.</returns>
        private string GetTextWithoutDeviceTypeId(string mlfb, CultureInfo cultureInfo)
        {
            // Lookup order without a device type is: article text, non-persistent text, IPC text,
            // plugin text, and finally the MLFB itself.
            if (this.IdIsArticle(mlfb))
            {
                return this.GetIdText(mlfb, cultureInfo);
            }

            var nonPersistentArticleText = this.nonPersistentProductService.GetArticleText(mlfb);
            if (!string.IsNullOrEmpty(nonPersistentArticleText))
            {
                return nonPersistentArticleText;
            }

            var s = this.GetArticleTextIpc(mlfb, cultureInfo);
            if (!string.IsNullOrEmpty(s) && s != mlfb)
            {
                return s;
            }

            var pluginTitle = this.dataSource?.GetArticleText(mlfb, cultureInfo);
            return string.IsNullOrEmpty(pluginTitle) ? mlfb : pluginTitle;
        }

        /// <summary>
        /// Determines whether [has all properties] [the specified wanted string properties].
        /// </summary>
        /// <param name="wantedProperties">The wanted string properties.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>
        ///   <c>true</c> if [has all properties] [the specified wanted string properties]; otherwise, <c>false</c>.
        /// </returns>
        private bool HasAllProperties(Dictionary<string, string> wantedProperties, string mlfb)
        {
            if (null == wantedProperties)
            {
                return true;
            }

            // SIPLUS articles read their properties from the SIPLUS provider instead of the
            // database.
            var existingProperties = this.productDataProvider.IsFor(mlfb)
                ? this.productDataProvider.GetPropertiesById(mlfb).ToList()
                : this.databaseService.GetPropertiesById(mlfb).ToList();

            // Values are compared by their string form. Every wanted key must exist on the
            // article, and a null dictionary accepts every article.
            return wantedProperties.All(p => existingProperties.Any(t => t.Item1 == p.Key && t.Item2.AsString(null) == p.Value));
        }

        /// <summary>
        /// Determines whether [has all properties] [the specified wanted value properties].
        /// </summary>
        /// <param name="wantedProperties">The wanted value properties.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>
        ///   <c>true</c> if [has all properties] [the specified wanted value properties]; otherwise, <c>false</c>.
        /// </returns>
        private bool HasAllProperties(Dictionary<string, ValueWithUnit> wantedProperties, string mlfb)
        {
            if (null == wantedProperties)
            {
                return true;
            }

            var existingProperties = this.productDataProvider.IsFor(mlfb)
                ? this.productDataProvider.GetPropertiesById(mlfb).ToList()
                : this.databaseService.GetPropertiesById(mlfb).ToList();

            // Values are compared with ValueWithUnit equality instead of string form.
            return wantedProperties.All(p => existingProperties.Any(t => t.Item1 == p.Key && t.Item2 == p.Value));
        }

        /// <summary>
        /// Helper method to quickly reject mlfbs, that are a bit expensive to check.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>
        ///   <c>true</c> if [is definitely no ipc] [the specified mlfb]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDefinitelyNoIpc(string mlfb)
        {
            // The trunk prefixes are loaded lazily on first use. As long as the list stays empty,
            // every call queries the database again.
            if (!this.ipcTrunkMlfbs.Any())
            {
                var trunkMlfbPropertiesValue = this.databaseService.GetPropertiesByKey("TrunkMlfb");

                this.ipcTrunkMlfbs.AddRange(trunkMlfbPropertiesValue.Select(v => v.Item2.ToString(CultureInfo.InvariantCulture)).Distinct());
            }

            // An MLFB that starts with no known IPC trunk prefix is rejected without calling the
            // IPC service.
            return !this.ipcTrunkMlfbs.Any(trunk => mlfb.StartsWith(trunk, StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Filter out the ValveTermnial and BaseUnitCovers
        /// </summary>
        /// <param name="articleMlfbs">The articles-mlfbs</param>
        /// <returns>The filteresd items.</returns>
        private IEnumerable<string> RemoveValveTerminalsAndBaseUnitCover(IEnumerable<string> articleMlfbs)
        {
            return articleMlfbs.Where(mlfb => !this.IsMemberOfArticleGroup(mlfb, "ValveTerminal") && !this.IsMemberOfArticleGroup(mlfb, "BaseUnitCover")).ToList();
        }

        /// <summary>
        /// Takes a list of MLFBs and checks each for a special text pattern and returns a List of matches
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>The List with matches and count of dots used in the match pattern</returns>
        private List<Tuple<Match, int, string>> SpecialTextMatches(string mlfb)
        {
            var patterns = new List<Tuple<Match, int, string>>();

            // get all patterns from device
            var specialZOptionTextPatterns = this.databaseService.GetPropertiesById("ZOptionTextRegexPattern").ToList();

            foreach (var slotString in specialZOptionTextPatterns)
            {
                // try match a string from a knowledge with the MLFB
                var match = Regex.Match(mlfb, slotString.Item1);

                if (!match.Success)
                {
                    continue;
                }

                // The dot count in a pattern serves as its specificity. Only the patterns with the
                // most dots are used further on.
                var dotCount = slotString.Item1.Count(item => item == '.');

                // if a match then add the match with count of dots to master list
                patterns.Add(Tuple.Create(match, dotCount, slotString.Item2.ToString()));
            }

            return patterns;
        }

        /// <summary>
        /// Translates the data table.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        private void TranslateDataTable(DataTable dataTable)
        {
            var rows = dataTable.Rows;
            var columns = dataTable.Columns;
            var columnCount = dataTable.Columns.Count;

            foreach (DataColumn column in columns)
            {
                var columnName = column.ColumnName;
                // Column names are replaced by their translated text. Two ids that translate to
                // the same text would collide, because DataTable column names must be unique.
                var translatedColumnName = this.GetIdText(columnName, this.localeAppComponent.CurrentCulture);
                column.ColumnName = translatedColumnName;
            }

            foreach (DataRow row in rows)
            {
                for (int i = 0; i < columnCount; i++)
                {
                    // Only string cells are translated. Empty cells, which mean "not supported",
                    // stay empty.
                    string cell = row[i] as string;
                    if (!string.IsNullOrEmpty(cell))
                    {
                        string translatedCell = this.GetIdText(cell, this.localeAppComponent.CurrentCulture);
                        row[i] = translatedCell;
                    }
                }
            }
        }

        /// <summary>
        /// Tries the get device family.
        /// </summary>
        /// <param name="catalogItem">The catalog item.</param>
        /// <returns>DeviceFamily.</returns>
        private static DeviceFamily TryGetDeviceFamily(CatalogItem catalogItem)
        {
            // Walks up the parent chain to the nearest "DeviceFamily" item. Reaching the root
            // without one gives null.
            while (true)
            {
                if (null == catalogItem)
                {
                    return null;
                }

                if (catalogItem.CatalogItemType == "DeviceFamily")
                {
                    return new DeviceFamily(catalogItem.Id) { CatalogPosition = catalogItem.Position };
                }

                catalogItem = catalogItem.ParentCatalogItem?.Item;
            }
        }

        private static void AddCompareTableHeader(DataTable dataTable)
        {
            dataTable.Columns.Add(new DataColumn(FeaturesHeaderId));
        }

        private static void AddFeaturesToCompareTable(DataTable dataTable, IEnumerable<string> features, string deviceType)
        {
            var rows = dataTable.Rows;

            var lastColumn = new DataColumn
            {
                ColumnName = deviceType,
                Caption = deviceType,
            };

            dataTable.Columns.Add(lastColumn);

            foreach (var feature in features)
            {
                // A feature that no existing row lists gets a new row of its own.
                var inserted = false;
                foreach (DataRow row in rows)
                {
                    // Rows are matched by the untranslated feature id in the first column, so
                    // translation has to wait until every device has been added.
                    if (!(row[0] as string == feature))
                    {
                        continue;
                    }

                    // The device column just added is always the last column, so the mark goes
                    // there.
                    int columnCount = dataTable.Columns.Count - 1;
                    row[columnCount] = Supported;
                    inserted = true;
                }

                if (!inserted)
                {
                    AddNewFeatureEntry(dataTable, feature);
                }
            }
        }

        private static void AddNewFeatureEntry(DataTable dataTable, string feature)
        {
            // Counts the device columns before the one just added, excluding the feature column
            // and the new column, so the new row is padded with empty cells up to the current
            // device. For example, the columns Features, DevA, DevB give one empty cell, then
            // "Supported" under DevB.
            var columnCount = dataTable.Columns.Count - 2;

            var row = new List<string> { feature };

            for (int i = 0; i < columnCount; i++)
            {
                row.Add(string.Empty);
            }

            row.Add(Supported);

            // With only the feature column and one device column there is nothing to pad, so the
            // two values are added directly.
            if (dataTable.Columns.Count > 2)
            {
                dataTable.Rows.Add(row.Cast<object>().ToArray());
            }
            else
            {
                dataTable.Rows.Add(feature, Supported);
            }
        }
    }
}
