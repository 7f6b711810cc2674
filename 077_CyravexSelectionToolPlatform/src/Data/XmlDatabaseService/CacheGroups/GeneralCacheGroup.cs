// Missing from the first commit: the caches of the product database that do not depend on the language, built once for XmlDatabaseService; the ignored articles (ArticleAvailabilities.xml and the milestone feature) are left out of each.
using System;
using System.Collections.Generic;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.TechnicalValuesTransformer.Core;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.CacheGroups;

/// <summary>
/// Builds every cache in its constructor and exposes each as a get-only property; Clear reaches all
/// of them through _clearActions.
/// </summary>
internal class GeneralCacheGroup : IDataCache
{
    /// <summary>
    /// One Clear delegate per cache, in construction order; a cache added to the group also needs
    /// an entry here, or Clear leaves it loaded.
    /// </summary>
    private readonly Action[] _clearActions;

    public GeneralCacheGroup(IXmlResourceService xmlResourceService, IDataSourceExtension dataSourceExtension)
    {
        // Built first because its Cache collection is handed to most caches below; it also takes
        // IFeatureService from the service locator, so that service must be registered before the
        // group is created.
        var ignoredIdsCache = new IgnoredIdsCache(xmlResourceService, ServiceLocator.Current.GetInstance<IFeatureService>());
        // Read once, and every filtering cache gets this same collection object.
        IReadOnlyCollection<string> ignoredIds = ignoredIdsCache.Cache;
        // One factory shared by the two technical value caches.
        var technicalDataFactory = new TechnicalDataFactory();

        ApplicationProperties = new ApplicationPropertiesCache(xmlResourceService);
        AreasAssignments = new SimpleSchemaCache<AreasAssignments>(xmlResourceService, XmlSchemas.AreasAssignments);
        ArticleDeviceTypeCache = new ArticleDeviceTypeCache(xmlResourceService, ignoredIds);
        ArticleImagesCache = new ArticleImagesCache(xmlResourceService, ignoredIds);
        ArticlesCache = new ArticlesCache(xmlResourceService, ignoredIds);
        CatalogCache = new CatalogCache(xmlResourceService, ignoredIds);
        // Caches that take no ignoredIds cannot filter by that collection.
        DeviceFamiliesCache = new DeviceFamiliesCache(xmlResourceService);
        DeviceTypes = new DeviceTypesCache(xmlResourceService);
        GraphicAreasTypes = new SimpleSchemaCache<GraphicAreasTypes>(xmlResourceService, XmlSchemas.GraphicAreasTypes);
        GraphicPropertyCache = new GraphicPropertyCache(xmlResourceService, ignoredIds);
        GraphicTemplatesAreas = new SimpleSchemaCache<GraphicTemplatesAreas>(xmlResourceService, XmlSchemas.GraphicTemplatesAreas);
        GroupTypeCache = new GroupTypesCache(xmlResourceService);
        // The two group caches, and PropertiesCacheById below, also receive dataSourceExtension.
        GroupsCache = new GroupsCache(xmlResourceService, dataSourceExtension, ignoredIds);
        GroupsOfMemberCache = new GroupsOfMemberCache(xmlResourceService, dataSourceExtension, ignoredIds);
        NetworkInterfacesByMlfbCache = new NetworkInterfacesByMlfbCache(xmlResourceService, ignoredIds);
        NetworkPortsByIdCache = new NetworkPortsByIdCache(xmlResourceService);
        PinAssignmentsCache = new PinAssignmentsCache(xmlResourceService, ignoredIds);
        // Order matters from here: PropertiesCacheById takes UnitsCacheByPropertyKeys and
        // PropertiesCacheByPropertyKey takes PropertiesCacheById, and a property read before its
        // assignment is still null.
        UnitsCacheByPropertyKeys = new UnitsCacheByPropertyKeys(xmlResourceService);
        PropertiesCacheById = new PropertiesCacheById(xmlResourceService, UnitsCacheByPropertyKeys, dataSourceExtension, ignoredIds);
        PropertiesCacheByPropertyKey = new PropertiesCacheByPropertyKey(xmlResourceService, PropertiesCacheById);
        RackInfosByIdCache = new RackInfosByIdCache(xmlResourceService, ignoredIds);
        RackInfosByMlfbCache = new RackInfosByMlfbCache(xmlResourceService, ignoredIds);
        SlotAssignmentsByIdCache = new SlotAssignmentsByIdCache(xmlResourceService, ignoredIds);
        SlotAssignmentsByMlfbCache = new SlotAssignmentsByMlfbCache(xmlResourceService, ignoredIds);
        SlotInfosByIdCache = new SlotInfosByIdCache(xmlResourceService);
        Substitutes = new SubstitutesCache(xmlResourceService, ignoredIds);
        TechnicalValueUnitsCache = new TechnicalValueUnitsCache(xmlResourceService, technicalDataFactory);
        TechnicalValuesCache = new TechnicalValuesCache(xmlResourceService, technicalDataFactory, ignoredIds);

        // ignoredIdsCache has no property of its own but is cleared too, first in the list.
        _clearActions =
        [
            ignoredIdsCache.Clear, ApplicationProperties.Clear, AreasAssignments.Clear, ArticleDeviceTypeCache.Clear, ArticleImagesCache.Clear,
            ArticlesCache.Clear, CatalogCache.Clear, DeviceFamiliesCache.Clear, DeviceTypes.Clear, GraphicAreasTypes.Clear,
            GraphicPropertyCache.Clear, GraphicTemplatesAreas.Clear, GroupTypeCache.Clear, GroupsCache.Clear, GroupsOfMemberCache.Clear,
            NetworkInterfacesByMlfbCache.Clear, NetworkPortsByIdCache.Clear, PinAssignmentsCache.Clear, UnitsCacheByPropertyKeys.Clear,
            PropertiesCacheById.Clear, PropertiesCacheByPropertyKey.Clear, RackInfosByIdCache.Clear, RackInfosByMlfbCache.Clear,
            SlotAssignmentsByIdCache.Clear, SlotAssignmentsByMlfbCache.Clear, SlotInfosByIdCache.Clear, Substitutes.Clear,
            TechnicalValueUnitsCache.Clear, TechnicalValuesCache.Clear
        ];
    }

    /// <summary>
    /// Assigned only in the constructor, so the group always hands out the same cache objects, and
    /// Clear acts on those same objects.
    /// </summary>
    public ApplicationPropertiesCache ApplicationProperties { get; }
    public SimpleSchemaCache<AreasAssignments> AreasAssignments { get; }
    public ArticleDeviceTypeCache ArticleDeviceTypeCache { get; }
    public ArticleImagesCache ArticleImagesCache { get; }
    public ArticlesCache ArticlesCache { get; }
    public CatalogCache CatalogCache { get; }
    public DeviceFamiliesCache DeviceFamiliesCache { get; }
    public DeviceTypesCache DeviceTypes { get; }
    public SimpleSchemaCache<GraphicAreasTypes> GraphicAreasTypes { get; }
    public GraphicPropertyCache GraphicPropertyCache { get; }
    public SimpleSchemaCache<GraphicTemplatesAreas> GraphicTemplatesAreas { get; }
    public GroupTypesCache GroupTypeCache { get; }
    public GroupsCache GroupsCache { get; }
    public GroupsOfMemberCache GroupsOfMemberCache { get; }
    public NetworkInterfacesByMlfbCache NetworkInterfacesByMlfbCache { get; }
    public NetworkPortsByIdCache NetworkPortsByIdCache { get; }
    public PinAssignmentsCache PinAssignmentsCache { get; }
    public PropertiesCacheById PropertiesCacheById { get; }
    public PropertiesCacheByPropertyKey PropertiesCacheByPropertyKey { get; }
    public RackInfosByIdCache RackInfosByIdCache { get; }
    public RackInfosByMlfbCache RackInfosByMlfbCache { get; }
    public SlotAssignmentsByIdCache SlotAssignmentsByIdCache { get; }
    public SlotAssignmentsByMlfbCache SlotAssignmentsByMlfbCache { get; }
    public SlotInfosByIdCache SlotInfosByIdCache { get; }
    public SubstitutesCache Substitutes { get; }
    public TechnicalValueUnitsCache TechnicalValueUnitsCache { get; }
    public TechnicalValuesCache TechnicalValuesCache { get; }
    public UnitsCacheByPropertyKeys UnitsCacheByPropertyKeys { get; }

    /// <summary>
    /// Drops every loaded cache, so that the next lookup reads the files again.
    /// </summary>
    public void Clear()
    {
        // Runs in list order with no guard, so an exception from one clear leaves the caches after
        // it untouched.
        foreach (var clear in _clearActions)
        {
            clear();
        }
    }
}
