using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.PropertyGrid;
using Cyravex.Shared.Units;
using Cyravex.Xml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// 
    /// </summary>
    public interface IProductService : IBaseProductService
    {
        /// <summary>
        /// Determines whether [is allowed to select slot] [the specified currentselection status].
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="currentSelectionStatus">if set to <c>true</c> [current selection status].</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="graph">The graph.</param>
        /// <returns></returns>
        bool AllowToSelectSlot(Slot slot, string mlfb, bool currentSelectionStatus, string deviceTypeId, ISolutionGraph graph);

        /// <summary>True if the device type is marked deprecated in the product data.</summary>
        bool IsDeviceTypeDeprecated(string deviceType);

        /// <summary>True if the device type belongs to the IPC device family.</summary>
        bool IsIpcDeviceType(string deviceTypeId);

        /// <summary>True if the device type is an IPC that can be configured (every IPC type but the industrial flat panel).</summary>
        bool IsConfigurableIpcDeviceType(string deviceTypeId);

        /// <summary>
        /// Checks if all relations exist for the given mlfb and relatingdeviceProperty.
        /// </summary>
        /// <param name="mlfb">Selected mlfb.</param>
        /// <param name="deviceType">The device type id.</param>
        /// <param name="context">current process.</param>
        /// <param name="textId">selected textID of property value.</param>
        /// <param name="mlfbPosition">The position of MLFB. If not used the MLFB position is 21 to 41</param>
        /// <param name="mlfbValue"></param>
        /// <returns></returns>
        bool CheckMlfbByRelations(string mlfb, string deviceType, string context, out string textId, int? mlfbPosition = null, string mlfbValue = null);

        /// <summary>
        /// Checks if a given article mlfb exists in the db
        /// </summary>
        /// <param name="mlfb"></param>
        /// <param name="editionsFilterMode"></param>
        /// <returns></returns>
        bool CheckMlfbExists(string mlfb, EditionsFilterMode editionsFilterMode = EditionsFilterMode.None);

        /// <summary>
        /// Creates the decision graph.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <returns></returns>
        IDecisionGraph CreateDecisionGraph(DeviceFamily deviceFamily);

        /// <summary>
        /// Crates the decision graph.
        /// </summary>
        /// <param name="deviceFamilyLayer">The device family layer.</param>
        /// <returns></returns>
        IDecisionGraph CreateDecisionGraph(ICatalogItem deviceFamilyLayer);

        /// <summary>
        /// Gets all device families.
        /// </summary>
        /// <returns></returns>
        List<DeviceFamily> GetAllDeviceFamilies();

        /// <summary>
        /// Gets all device type ids.
        /// </summary>
        /// <param name="editionsMode"></param>
        /// <returns></returns>
        IEnumerable<string> GetAllDeviceTypeIds(EditionsFilterMode editionsMode = EditionsFilterMode.None);

        /// <summary>
        /// Gets all mlfbs.
        /// </summary>
        /// <returns>Returns all mlfb</returns>
        IEnumerable<string> GetAllMlfb(EditionsFilterMode editionsFilterMode = EditionsFilterMode.None);

        /// <summary>
        /// Gets all article group members for the given deviceType that belongs to all given by groupNames.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="editionsFilterMode"></param>
        /// <param name="groupNames"></param>
        /// <returns></returns>
        IEnumerable<string> GetArticleGroupMembers(string deviceType, EditionsFilterMode editionsFilterMode, params string[] groupNames);

        /// <summary>
        /// Gets the group names an mlfb belongs to.
        /// </summary>
        /// <param name="mlfb">The selected mlfb.</param>
        /// <returns></returns>
        IEnumerable<string> GetArticleGroupNames(string mlfb);

        /// <summary>
        /// Gets the properties for the article where the image conditions are true. needed for getting the correct image
        /// </summary>
        /// <param name="mlfb"></param>
        /// <returns></returns>
        IEnumerable<Tuple<string, string, string>> GetArticleImageCustomizeProperties(string mlfb);

        /// <summary>
        /// Gets the articles by properties.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="articleGroup">The article group.</param>
        /// <param name="editionsFilterMode"></param>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        IEnumerable<string> GetArticlesByProperties(string deviceType, string articleGroup, EditionsFilterMode editionsFilterMode, Dictionary<string, string> properties = null);

        /// <summary>
        /// /s the article image properties.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="grahpicType">The grahpic type.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        Dictionary<string, string> GetArticleImageProperties(string mlfb, string grahpicType = null, string deviceType = null);

        /// <summary>
        /// Gets the article pin assignment.
        /// </summary>
        /// <param name="articleMlfb">The article mlfb.</param>
        /// <returns></returns>
        IEnumerable<ArticlePinAssignment> GetArticlePinAssignment(string articleMlfb);

        /// <summary>
        /// Gets the article PMD datas.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns></returns>
        Dictionary<string, ValueWithUnit> GetArticlePmdDatas(string mlfb);

        /// <summary>
        /// Gets the article properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns></returns>
        Dictionary<PropertyGridItem, IEnumerable<global::Cyravex.Condition>> GetArticleProperties(DeviceFamily deviceFamily, DeviceType deviceType);

        /// <summary>
        /// Gets the article properties by key.
        /// </summary>
        /// <param name="propertyKey">The property key.</param>
        /// <returns></returns>
        IEnumerable<Tuple<string, ValueWithUnit>> GetArticlePropertiesByKey(string propertyKey);

        /// <summary>
        /// Gets the article property value.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <returns></returns>
        ValueWithUnit GetArticlePropertyValue(string id, string propertyKey);

        /// <summary>
        /// Gets the article property values.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <returns></returns>
        IEnumerable<ValueWithUnit> GetArticlePropertyValues(string mlfb, string propertyKey);

        /// <summary>
        /// Gets the articles by properties.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="articleGroup">The article group.</param>
        /// <param name="editionsFilterMode"></param>
        /// <param name="properties">The properties.</param>
        /// <returns>All articles which match the given filter criteria</returns>
        IEnumerable<string> GetArticlesByProperties(string deviceType, string articleGroup, EditionsFilterMode editionsFilterMode, Dictionary<string, ValueWithUnit> properties);

        /// <summary>
        /// Gets the articles for device type.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="onlyArticlesForDeviceCreation">True if only aritcles for device creation e.g. 6GK2608-0JA01 ... 6GK2608-0HA01 are needed, false otherwise</param>
        /// <param name="editionsFilterMode"></param>
        /// <param name="reorderSiplus">if set to <c>true</c> [reorder siplus].</param>
        /// <returns></returns>
        IEnumerable<string> GetArticlesForDeviceType(string deviceTypeId, bool onlyArticlesForDeviceCreation = false, EditionsFilterMode editionsFilterMode = EditionsFilterMode.None, bool reorderSiplus = false);

        /// <summary>
        /// Gets the article text.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="cultureInfo"></param>
        /// <param name="deviceType"></param>
        /// <returns>The article text for a mlfb</returns>
        string GetArticleText(string mlfb, CultureInfo cultureInfo, string deviceType = null);

        /// <summary>
        /// Gets the type of the article.
        /// </summary>
        /// <param name="mlfb">The selected mlfb.</param>
        /// <returns></returns>
        string GetArticleType(string mlfb);

        /// <summary>
        /// Gets the catalog with given catalogId.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <returns></returns>
        ICatalog GetCatalog(string catalogId);

        /// <summary>
        /// Gets the symbols for the given device type.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="parentCatalogItem">The parent catalog item.</param>
        /// <returns></returns>
        IEnumerable<CatalogItem> GetCatalog(string deviceTypeId, CatalogItem parentCatalogItem);

        /// <summary>
        /// Gets the parent element for the symbol position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        CatalogItem GetCatalogParent(string position, string device);

        /// <summary>
        /// Gets the symbol position for the given element.
        /// </summary>
        /// <param name="catalogItemId">The catalog item identifier.</param>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        string GetCatalogPosition(string catalogItemId, string device);

        /// <summary>
        /// Gets the type of the catalog.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        string GetCatalogType(string deviceTypeId);

        /// <summary>
        /// Gets channel as number list for all (if country is null) or the given country.
        /// </summary>
        /// <param name="country"></param>
        /// <param name="ieeeStandard"></param>
        /// <returns></returns>
        IEnumerable<int> GetChannelList(string country, string ieeeStandard);

        /// <summary>
        /// Gets the channel width list.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="ieeeStandard">The IEEE standard.</param>
        /// <param name="wlanChannel">The WLAN channel.</param>
        /// <returns></returns>
        IEnumerable<string> GetChannelWidthList(string country, string ieeeStandard, int wlanChannel);

        /// <summary>
        /// Gets the color code label.
        /// </summary>
        /// <param name="colorLabelType">Type of the color label.</param>
        /// <returns></returns>
        string GetColorCodeLabel(string colorLabelType);

        /// <summary>
        /// Gets the compare properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <returns></returns>
        IEnumerable<string> GetCompareProperties(string deviceFamily);

        /// <summary>
        /// Gets the country iso code of the given name/iso code.
        /// </summary>
        /// <param name="countryName">The name of the country.</param>
        /// <returns></returns>
        string GetCountryIsoCode(string countryName);

        /// <summary>
        /// Gets the country list.
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> GetCountryList();

        /// <summary>
        /// Returns the values for data rate.
        /// </summary>
        /// <param name="iEeeStandard">The i eee standard.</param>
        /// <param name="channelWidth">Width of the channel.</param>
        /// <param name="guardInterval">Guard Interval</param>
        /// <param name="antennaAmount">The antenna amount.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns></returns>
        IEnumerable<string> GetDataRateList(string iEeeStandard, string channelWidth, int? guardInterval, string antennaAmount, string mlfb);

        ///  <summary>
        /// method to get the dBm to a related channel at all countries, because the dBm values for a channel ar the same over all the countries
        ///  </summary>
        /// <param name="typeOfWlanDevice"></param>
        /// <param name="country"></param>
        /// <param name="ieeeStandard"></param>
        /// <param name="wlanChannel"></param>
        /// <returns></returns>
        int GetDbm(List<string> typeOfWlanDevice, string country, string ieeeStandard, int wlanChannel);

        /// <summary>
        /// Gets the decision graph by device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        IDecisionGraph GetDecisionGraphByDeviceType(string deviceType);

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="preferredDescriptionType">The preferred description type.</param>
        /// <returns>The description for an article or a devicetype</returns>
        string GetDescription(string id, CultureInfo culture, string preferredDescriptionType = null);

        /// <summary>
        /// Gets the position of the given device in device list context.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        string GetDeviceCatalogPosition(string deviceTypeId);

        /// <summary>
        /// Gets the device families.
        /// </summary>
        /// <param name="editionsFilterMode"></param>
        /// <returns></returns>
        List<DeviceFamily> GetDeviceFamilies(EditionsFilterMode editionsFilterMode);

        /// <summary>
        /// Gets the device family.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        DeviceFamily GetDeviceFamily(string deviceTypeId);

        /// <summary>
        /// Gets the device family via devicetype catalogitem-id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        DeviceFamily GetDeviceFamilyByCatalogItemId(string id);

        /// <summary>
        /// Gets migration mapping to given target-Devicetype for given sourceMlfb
        /// If the target-Devicetype is 25mm, then the mapping with graduationbarrail = true will be used. The position of GraduationBarrail in sourceMlfb is reseated to 37
        /// </summary>
        /// <param name="sourceDeviceFamily">The source device family.</param>
        /// <param name="targetDeviceFamily">The target device family.</param>
        /// <param name="articleMlfb">The article mlfb.</param>
        /// <returns></returns>
        MigrationTargetInfo GetDeviceMigrationMappingForMlfb(string sourceDeviceFamily, string targetDeviceFamily, string articleMlfb);

        /// <summary>
        /// Gets the device properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns></returns>
        IList<PropertyGridItem> GetDeviceProperties(DeviceFamily deviceFamily, DeviceType deviceType);

        /// <summary>
        /// Gets the device properties with the items current values.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        IList<PropertyGridItem> GetDevicePropertiesWithCurrentValues(DeviceFamily deviceFamily, Device device);

        /// <summary>
        /// Gets technical values for all given device types as DataTable structure.
        /// </summary>
        /// <param name="deviceTypeIds">The device type ids.</param>
        /// <returns></returns>
        DataTable GetDevicesFeaturesCompareDataTable(IEnumerable<string> deviceTypeIds);

        /// <summary>
        /// Gets the device type ids.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="editionsFilterMode"></param>
        /// <returns></returns>
        IEnumerable<string> GetDeviceTypeIds(DeviceFamily deviceFamily, EditionsFilterMode editionsFilterMode = EditionsFilterMode.None);

        /// <summary>
        /// Gets the device type ids for article.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="editionsFilterMode">The editions filter mode.</param>
        /// <returns></returns>
        IEnumerable<string> GetDeviceTypeIdsForArticle(string mlfb, EditionsFilterMode editionsFilterMode = EditionsFilterMode.None);

        /// <summary>
        /// Gets the type of the device text.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        string GetDeviceTypeText(string deviceType, CultureInfo culture);

        /// <summary>
        /// Gets the filtered accessory catalog items.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="device">The device.</param>
        /// <param name="catalogId">The catalog identifier.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        IEnumerable<CatalogItem> GetFilteredAccessoryCatalogItems(ISolutionGraph solutionGraph, Device device, string catalogId, CatalogItem parent, CultureInfo culture);

        /// <summary>
        /// Gets the filtered items.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="parentCatalogItem">The parent catalog item.</param>
        /// <returns></returns>
        IEnumerable<CatalogItem> GetFilteredItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem);

        /// <summary>
        /// Gets the foreign product text.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The Text for a foreign product</returns>
        string GetForeignProductText(string mlfb);

        /// <summary>
        /// Gets the foreign product URL.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns></returns>
        string GetForeignProductUrl(string mlfb);

        /// <summary>
        /// Gets the frequency of channel in given or all countries.
        /// </summary>
        /// <param name="country"></param>
        /// <param name="iEeeStandard"></param>
        /// <param name="wlanChannel"></param>
        /// <returns></returns>
        int GetFrequencyOfChannel(string country, string iEeeStandard, int wlanChannel);

        /// <summary>
        /// Gets the group text identifier.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        string GetGroupTextId(string id);

        /// <summary>
        /// Gets the gsd file.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="alternativeGsdFile">Whether to get alternative gsd file or not</param>
        /// <returns>String containing gsd File</returns>
        string GetGsdFile(string deviceType, bool alternativeGsdFile = false);

        /// <summary>
        /// Gets the gsd files for import.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        IEnumerable<string> GetGsdFilesForImport(string deviceType);

        /// <summary>
        /// Gets the hw config informations.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        List<PropertyGridItem> GetHwConfigInformations(DeviceType deviceType);

        /// <summary>
        /// Gets the ID by property key property value.
        /// </summary>
        /// <param name="propertyKey">The property key.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <returns></returns>
        IEnumerable<string> GetIdByPropertyKeyPropertyValue(string propertyKey, string propertyValue);

        /// <summary>
        /// Get ident Data to dataType
        /// </summary>
        /// <param name="dataType">the kind of ident data, e.g. MatrixRf200Rf300 or MatrixRf600</param>
        /// <returns></returns>
        DataTable GetIdentData(IdentDataTypes dataType);

        /// <summary>
        /// Get a list if valid ieee standards.
        /// </summary>
        /// <param name="country">filter backes to mlfb, wich are valid for the country</param>
        /// <returns></returns>
        IList<string> GetIeeeStandardList(string country);

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        string GetImage(string mlfb, out ValueWithUnit height, out ValueWithUnit width);

        /// <summary>
        /// Gets real image Path
        /// </summary>
        /// <param name="folder">a folder name like Product, System, ...</param>
        /// <param name="imageFileName">the name of the file to get the path from</param>
        /// <returns></returns>
        string GetImagePath(string folder, string imageFileName);

        /// <summary>
        /// Gets the limits.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns></returns>
        IEnumerable<PropertyGridItem> GetLimits(DeviceFamily deviceFamily, DeviceType deviceType);

        /// <summary>
        /// Gets migration upgrades that contain information about one device family being updated to another (basically mlfb feature A becomes mlfb feature B in the new device type)
        /// </summary>
        /// <returns></returns>
        IEnumerable<MigrationUpgrade> GetMigrationUpgrades();

        /// <summary>
        /// Gets the mlfb by gsd identifier.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="gsdId">The GSD identifier.</param>
        /// <returns></returns>
        string GetMlfbByGsdId(string deviceType, string gsdId);

        /// <summary>
        /// Gets the mlfb where the position of given context is blanked
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="gsdId"></param>
        /// <returns></returns>
        string GetMlfbByGsdIdBlanked(string deviceType, string gsdId);

        /// <summary>
        /// Gets the mlfb by ipc device type.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        string GetMlfbByIpcDeviceType(string deviceTypeId);

        /// <summary>
        /// Gets the network interface properties.
        /// </summary>
        /// <param name="mlfb">The mlfb of the product.</param>
        /// <param name="networkInterface">The network interface the properties are for.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        NetworkInterfaceProperties GetNetworkInterfaceProperties(string mlfb, NetworkInterface networkInterface, string deviceType);

        /// <summary>
        /// Gets the network interfaces with network ports.
        /// </summary>
        /// <param name="mlfb">The mlfb of the product.</param>
        /// <returns></returns>
        Dictionary<NetworkInterface, IEnumerable<Port>> GetNetworkInterfacesWithNetworkPorts(string mlfb);

        /// <summary>
        /// Gets the parent device family.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        DeviceFamily GetParentDeviceFamily(string deviceTypeId);

        /// <summary>
        /// Gets possible racks by given mlfb and deviceType.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        Dictionary<string, string> GetPossibleRacksForMlfbWithDeviceType(string mlfb, string deviceType = null);

        /// <summary>
        /// Gets the product status.
        /// </summary>
        /// <param name="mlfbs">The mlfbs.</param>
        /// <returns></returns>
        IEnumerable<ProductStatus> GetProductStatus(IEnumerable<String> mlfbs);

        /// <summary>
        /// Gets the product status MLFB exists in substitute wild cards.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="wildCard">The wild card.</param>
        /// <returns></returns>
        ProductStatus GetProductStatusMlfbExistsInSubstituteWildCards(string mlfb, char wildCard);

        /// <summary>
        /// Returns the receiver sensitivity for the given filter settings.
        /// </summary>
        /// <param name="iEeeStandard">The i eee standard.</param>
        /// <param name="dataRate">The data rate.</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="channelWidth">Width of the channel.</param>
        /// <param name="mlfb">MLFB of device.</param>
        /// <param name="guardInterval">GuardInterval of device.</param>
        /// <returns></returns>
        double GetReceiverSensitivity(string iEeeStandard, string dataRate, long frequency, string channelWidth, string mlfb, int? guardInterval);

        /// <summary>
        /// Gets the safety reaction items.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns></returns>
        IEnumerable<FailsafeTimingItem> GetSafetyReactionItems(string mlfb);

        /// <summary>
        /// Gets the search catalog item result.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="text">The text.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        List<string> GetSearchCatalogItemResult(string deviceTypeId, string text, CultureInfo culture);

        /// <summary>
        /// Gives the current selected option for the given id for ipc, iprc, iftc
        /// </summary>
        /// <param name="id">
        /// typical Mlfb = for IPC
        /// typical DeviceTypeId id for IPRC or IFTC
        /// </param>
        /// <returns>
        /// for example 6AV1029-2BB11-0BA2
        /// </returns>
        string GetSelectedIpcOptions(string id);

        /// <summary>
        /// Gets the sketch item properties.
        /// </summary>
        /// <param name="sketchItemType">Type of the sketch item.</param>
        /// <returns></returns>
        IEnumerable<PropertyGridItem> GetSketchItemProperties(string sketchItemType);

        /// <summary>
        /// Gets the sketch properties.
        /// </summary>
        /// <returns></returns>
        IEnumerable<PropertyGridItem> GetSketchProperties();

        /// <summary>
        /// Gets the slot assignment.
        /// </summary>
        /// <param name="articleMlfb">The article MLFB.</param>
        /// <returns></returns>
        IEnumerable<SlotType> GetSlotAssignment(string articleMlfb);

        /// <summary>
        /// Gets additional slot information defined in the slot descriptors.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>
        /// A <see cref="IEnumerable<SlotInfo>"/>
        /// </returns>
        SlotInfo GetSlotInfo(string deviceTypeId, Slot slot);

        /// <summary>
        /// Gets slot type.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>
        /// A <see cref="IEnumerable<SlotType>"/>
        /// </returns>
        SlotType GetSlotType(string deviceTypeId, Slot slot);

        /// <summary>
        /// Gets the slot types.
        /// </summary>
        /// <param name="mlfb">The according mlfb. In versions before 1.15 needed for plugin which can not be tested against devicetype, otherwise unused</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="rackType">The rackType which can be determined by mlfb if null given</param>
        /// <returns></returns>
        IEnumerable<SlotType> GetSlotTypes(string mlfb, string deviceTypeId, string rackType = null);

        /// <summary>
        /// Gets migration mapping to 25mm-Devicetype for given sourceMlfb 
        /// </summary>
        /// <param name="moduleMlfb">The module mlfb</param>
        /// <returns></returns>
        MigrationTargetInfo GetStandardTo25MmMigrationMappingForMlfb(string moduleMlfb);

        /// <summary>
        /// Gets the technical datas.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The value for a given property key for a given article mlfb</returns>
        IEnumerable<Tuple<string, ValueWithUnit>> GetTechnicalDatas(string id);

        /// <summary>
        /// Gets the technical structure.
        /// </summary>
        /// <param name="productGroupId">The product group identifier.</param>
        /// <returns></returns>
        IEnumerable<ITechnicalStructureObject> GetTechnicalStructure(string productGroupId);

        /// <summary>
        /// Gets the technical text.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The text for a given article mlfb and culture</returns>
        string GetTechnicalText(string id, CultureInfo culture);

        /// <summary>
        /// Gets the technical value text.
        /// </summary>
        /// <param name="valueId">The value identifier.</param>
        /// <returns></returns>
        string GetTechnicalValueText(string valueId);

        /// <summary>
        /// The text of a technical value in the given culture.
        /// </summary>
        string GetTechnicalValueText(string valueId, System.Globalization.CultureInfo culture);

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        string GetText(string id, CultureInfo culture);

        /// <summary>
        /// Gets the text short.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        string GetTextShort(string id, CultureInfo culture);

        /// <summary>
        /// Gets the topic.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        string GetTopic(string id, CultureInfo culture);

        /// <summary>
        /// Gets the transmitpower.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="iEeeStandard">The i eee standard.</param>
        /// <param name="wlanChannel">The WLAN channel.</param>
        /// <param name="dataRate">The data rate.</param>
        /// <param name="channelWidth">Width of the channel.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="guardInterval">guard interval</param>
        /// <returns></returns>
        double GetTransmitpowerSingle(string country, string iEeeStandard, int wlanChannel, string dataRate, string channelWidth, string mlfb, int? guardInterval);

        /// <summary>
        /// Gets the unique technical values.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="mlfbFilter">The MLFB filter.</param>
        /// <returns></returns>
        IEnumerable<ValueWithUnit> GetUniqueTechnicalValues(string key, Func<string, bool> mlfbFilter);

        /// <summary>
        /// Gets the xml properties.
        /// </summary>
        /// <param name="deviceFamily">The device family.</param>
        /// <param name="deviceType">The device type.</param>
        /// <param name="ofContext">The of context.</param>
        /// <returns></returns>
        IEnumerable<PropertyGridItem> GetXmlProperties(DeviceFamily deviceFamily, DeviceType deviceType, string ofContext);

        /// <summary>
        /// Determines whether the specified catalog item has children.
        /// </summary>
        /// <param name="catalogItem">The catalog item.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>
        ///   <c>true</c> if the specified catalog item has children; otherwise, <c>false</c>.
        /// </returns>
        bool HasChildren(CatalogItem catalogItem, Func<CatalogItem, bool> predicate);

        /// <summary>
        /// Determines whether the specified type has children.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="catalogPosition">The parent catalog position.</param>
        /// <returns>
        ///   <c>true</c> if the specified type has children; otherwise, <c>false</c>.
        /// </returns>
        bool HasChildren(string deviceTypeId, string catalogPosition);

        /// <summary>
        /// Determines whether [has children] [the specified device type identifier].
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <param name="catalogItems">The catalog items.</param>
        /// <param name="catalogPosition">The catalog position.</param>
        /// <returns>
        ///   <c>true</c> if [has children] [the specified device type identifier]; otherwise, <c>false</c>.
        /// </returns>
        bool HasChildren(string deviceTypeId, IEnumerable<CatalogItem> catalogItems, string catalogPosition);

        /// <summary>
        /// Determines whether [has foreign product URL] [the specified mlfb].
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>
        ///   <c>true</c> if [has foreign product URL] [the specified mlfb]; otherwise, <c>false</c>.
        /// </returns>
        bool HasForeignProductUrl(string mlfb);

        /// <summary>
        /// Determines whether [has property] [the specified id].
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if [has property] [the specified id]; otherwise, <c>false</c>.
        /// </returns>
        bool HasProperty(string id, string key);

        /// <summary>
        /// Determines whether the specified mlfb has rack information.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>
        ///   <c>true</c> if the specified mlfb has rack information; otherwise, <c>false</c>.
        /// </returns>
        bool HasRackInformation(string mlfb, string deviceType);

        /// <summary>
        /// determines whether given id is a mlfb.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        bool IdIsArticle(string id);

        /// <summary>
        /// Determines whether the specified article MLFB is an IPC.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>
        /// Returns information if a device is of type IPC.
        /// </returns>
        bool IsIpc(string mlfb);

        /// <summary>
        /// Determines whether [is member of article group] [the specified mlfb].
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns>Returns information if the article is a member of a given group.</returns>
        bool IsMemberOfArticleGroup(string mlfb, string groupName);

        /// <summary>
        /// Determines whether [is member of device type] [the specified article mlfb].
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        bool IsMemberOfDeviceType(string mlfb, string deviceTypeId);

        /// <summary>
        /// False when the id is listed among the ids to ignore, i.e. not to be offered anywhere in the catalog.
        /// </summary>
        bool IsIdUsable(string id);

        /// <summary>
        /// Tries the find catalog item.
        /// </summary>
        /// <param name="childId">The child identifier.</param>
        /// <param name="preferedDeviceFamily">The prefered device family.</param>
        /// <param name="catalog">The catalog.</param>
        /// <returns></returns>
        CatalogItem TryFindCatalogItem(string childId, string preferedDeviceFamily, CatalogItem catalog);
        /// <summary>
        /// Gets all groups (groupTextId and groupId) in which the mlfb is in
        /// </summary>
        /// <param name="mlfb"></param>
        /// <returns></returns>
        IEnumerable<Tuple<string, string>> GetGroups(string mlfb);
        /// <summary>
        /// Get all technicalValueText, technicalValueId and value
        /// </summary>
        /// <param name="mlfb"></param>
        /// <returns></returns>
        IEnumerable<Tuple<string, string, ValueWithUnit>> GetAllPropertyItems(string mlfb);

        /// <summary>
        /// The maker that the user set for a foreign article (null when none is set).
        /// </summary>
        string GetCustomMaker(string mlfb);
    }
}
