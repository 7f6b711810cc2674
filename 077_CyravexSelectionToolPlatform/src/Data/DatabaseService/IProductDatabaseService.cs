using static Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData;
using System.Globalization;
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.Shared.Units;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData.NetworkInterface;

namespace Cyravex.SelectionTool.Platform.Data.DatabaseService;


/// <summary>
/// Service Accessing the Product Database depending on the Products given by the Article Manager Selector
/// </summary>
public interface IProductDatabaseService
{
	/// <summary>
	/// Gets the ids of all device types.
	/// </summary>
	/// <returns>The device type ids.</returns>
	IEnumerable<string> GetAllDeviceTypeIds();
	/// <summary>
	/// Gets all mlfbs.
	/// </summary>
	/// <returns>The mlfbs.</returns>
	IEnumerable<string> GetAllMlfbs();
	/// <summary>
	/// Gets the image properties of the article with the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The image properties.</returns>
	Dictionary<string, string> GetArticleImageProperties(string mlfb);
	/// <summary>
	/// Gets all article ids for device. These ids can also be device ids.
	/// </summary>
	/// <param name="deviceTypeId">The device type id.</param>
	/// <returns>The articles for the given device id.</returns>
	IEnumerable<string> GetArticlesForDeviceType(string deviceTypeId);
	/// <summary>
	/// Gets the type of the given article.
	/// </summary>
	/// <param name="article">The article.</param>
	/// <returns>The article type.</returns>
	[Obsolete("GetArticleType(string) verwenden und mlfb direkt übergeben")]
	string GetArticleType(Article article);
	/// <summary>
	/// Gets the type of the article for the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The article type.</returns>
	string GetArticleType(string mlfb);
	/// <summary>
	/// Gets the text for the given device type. 
	/// </summary>
	/// <param name="catalogItemId">The catalog item id.</param>
	/// <param name="device">The device.</param>
	/// <returns>The Position.</returns>
	string GetCatalogItemPosition(string catalogItemId, string device);
	/// <summary>
	/// Gets the child list of the given parent. Uses device type id and the parents parent id.
	/// </summary>
	/// <param name="product">The product.</param>
	/// <param name="parentCatalogItem">The parent, cannot be null.</param>
	/// <param name="culture">The culture</param>
	/// <returns>The child list.</returns>
	IEnumerable<CatalogItem> GetCatalogItems(string product, CatalogItem parentCatalogItem, CultureInfo culture);
	/// <summary>
	/// Gets all catalog items by id from the given parent item.
	/// </summary>
	/// <param name="parent">The parent.</param>
	/// <param name="id">The id.</param>
	/// <param name="culture">The culture.</param>
	/// <returns>The list of found catalog items.</returns>
	IEnumerable<CatalogItem> GetCatalogItemsById(CatalogItem parent, string id, CultureInfo culture);
	/// <summary>
	/// Gets the label of the given color label type.
	/// </summary>
	/// <param name="colorLabelType">The color label type.</param>
	/// <returns>The color code label.</returns>
	string GetColorCodeLabel(string colorLabelType);
	/// <summary>
	/// Gets all device families.
	/// </summary>
	/// <returns>The device families.</returns>
	List<DeviceFamily> GetDeviceFamilies();
	/// <summary>
	/// Gets the device family of the given device type id.
	/// </summary>
	/// <param name="deviceTypeId">The device type id.</param>
	/// <returns>The device family.</returns>
	DeviceFamily GetDeviceFamily(string deviceTypeId);
	/// <summary>
	/// Gets the id of the device type whose catalog holds the catalog item; null when none does.
	/// </summary>
	string GetDeviceTypeIdOfCatalogItem(string catalogItemId);
	/// <summary>
	/// Gets the device types of the given device family.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <param name="onlyPrimaryDeviceFamily">if set to <c>true</c> only the primary device family is used.</param>
	/// <returns>The device types.</returns>
	IEnumerable<DeviceType> GetDeviceTypes(DeviceFamily deviceFamily, bool onlyPrimaryDeviceFamily);
	/// <summary>
	/// Gets the device types of the article with the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The device types.</returns>
	IEnumerable<DeviceType> GetDeviceTypesForArticle(string mlfb);
	/// <summary>
	/// Gets the first or default properties value. If not found returns the default value defined in the unit.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="propertyKey">The properties key.</param>
	/// <param name="includeTechnicalData">if set to <c>true</c> [include technical data].</param>
	/// <returns>The value with unit.</returns>
	ValueWithUnit GetFirstOrDefaultPropertiesValue(string id, string propertyKey, bool includeTechnicalData = false);
	/// <summary>
	/// Gets the graphic area assignments for the given area name.
	/// </summary>
	/// <param name="areaName">Name of the area.</param>
	/// <returns>The assignments.</returns>
	IEnumerable<string> GetGraphicAreaAssignments(string areaName);
	/// <summary>
	/// Gets the graphic area properties for the given template id.
	/// </summary>
	/// <param name="templateId">The template id.</param>
	/// <returns>The properties defined for the template.</returns>
	IEnumerable<GraphicAreaProperty> GetGraphicAreaProperties(string templateId);
	/// <summary>
	/// Gets the type of the graphic area for the given area name.
	/// </summary>
	/// <param name="areaName">Name of the area.</param>
	/// <returns>The area type.</returns>
	string GetGraphicAreaType(string areaName);
	/// <summary>
	/// Gets the names of the graphic areas of the given type.
	/// </summary>
	IEnumerable<string> GetGraphicAreaNames(string areaType);
	/// <summary>
	/// Gets the graphic properties for the given source id and image type.
	/// </summary>
	/// <param name="sourceId">The source id.</param>
	/// <param name="imageType">Type of the image.</param>
	/// <returns>The properties of the graphic.</returns>
	GraphicProperties GetGraphicProperties(string sourceId, ImageTypes imageType);
	/// <summary>
	/// Gets the group text id for the corresponding id.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <returns>The text id.</returns>
	string GetGroupTextId(string id);
	/// <summary>
	/// Gets ids by searching for properties with the given key and value combination.
	/// Used to search for properties found at a device to get all ids with this property.
	/// </summary>
	/// <param name="propertyKey">The property key.</param>
	/// <param name="propertyValue">The properties value.</param>
	/// <returns>A list of ids.</returns>
	IEnumerable<string> GetIdByPropertyKeyPropertyValue(string propertyKey, string propertyValue);
	/// <summary>
	/// Gets ids for a certain device type which have the given properties.
	/// </summary>
	/// <param name="deviceType">The device type.</param>
	/// <param name="propertyKey">The property key.</param>
	/// <param name="propertyValue">Value of the property.</param>
	/// <param name="blanked">if set to <c>true</c> then blanked.</param>
	/// <returns>A list of ids.</returns>
	[Obsolete("GetIdByPropertyKeyPropertyValueForDeviceType(string) verwenden und Name direkt übergeben")]
	IEnumerable<string> GetIdByPropertyKeyPropertyValueForDeviceType(DeviceType deviceType, string propertyKey, string propertyValue, bool blanked = false);
	/// <summary>
	/// Gets ids for a certain device type which have the given properties.
	/// </summary>
	/// <param name="deviceType">The device type.</param>
	/// <param name="propertyKey">The property key.</param>
	/// <param name="propertyValue">Value of the property.</param>
	/// <param name="blanked">if set to <c>true</c> then blanked.</param>
	/// <returns>A list of ids.</returns>
	IEnumerable<string> GetIdByPropertyKeyPropertyValueForDeviceType(string deviceType, string propertyKey, string propertyValue, bool blanked = false);
	/// <summary>
	/// Gets a device image from a given mlfb of the article or device.
	/// </summary>
	/// <param name="id">The id of the article or device.</param>
	/// <param name="height">The height as out parameter.</param>
	/// <param name="width">The widht as out parameter.</param>
	/// <returns>The image path.</returns>
	string GetImage(string id, out ValueWithUnit height, out ValueWithUnit width);
	/// <summary>
	/// Gets the network interface properties for a specific mlfb and port name.
	/// </summary>
	/// <param name="mlfb">The item number of the network module.</param>
	/// <param name="portName">The port name .</param>
	/// <returns>The network interface properties</returns>
	NetworkInterfaceProperties GetNetworkInterfaceProperties(string mlfb, string portName);
	/// <summary>
	/// Gets the network interfaces including their network ports for the given article mlfb.
	/// </summary>
	/// <param name="articleMlfb">The article mlfb.</param>
	/// <returns>The network interfaces.</returns>
	List<NetworkInterface> GetNetworkInterfacesWithNetworkPorts(string articleMlfb);
	/// <summary>
	/// Gets the pin assignments for the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The pin assignments.</returns>
	IEnumerable<ArticlePinAssignment> GetPinAssignments(string mlfb);
	/// <summary>
	/// Gets the properties by id.
	/// </summary>
	/// <param name="identifiable">The id.</param>
	/// <param name="includeTechnicalData">Include technical data.</param>
	/// <returns>The Properties.</returns>
	IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesById(string identifiable, bool includeTechnicalData = false); 
	/// <summary>
	/// Gets the properties by key.
	/// </summary>
	/// <param name="propertyKey">The property key.</param>
	/// <returns>The Properties.</returns>
	IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesByKey(string propertyKey);
	/// <summary>
	/// Gets the properties by id and key.
	/// </summary>
	/// <param name="id">The id of the product or device.</param>
	/// <param name="propertyKey">The property key.</param>
	/// <returns>The value with unit.</returns>
	IEnumerable<ValueWithUnit> GetPropertiesValue(string id,string propertyKey);
	/// <summary>
	/// Gets the rack ids and parent device id for a mlfb and given device id.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <param name="deviceType">The device type.</param>
	/// <returns>The racks.</returns>
	Dictionary<string, string> GetRacksForMlfb(string mlfb, string deviceType);
	/// <summary>
	/// Gets the single catalog item which has the position string including all number exactly as given as position parameter.
	/// </summary>
	/// <param name="position">The catalog item position.</param>
	/// <param name="device">The device.</param>
	/// <returns>The catalog item.</returns>
	CatalogItem GetSingleCatalogItem(string position, string device);
	/// <summary>
	/// Gets the slot assignment from the product database based on the given slot info id.
	/// </summary>
	/// <param name="slotInfoId">The slot info id.</param>
	/// <returns>A list containing every slot id which are directly assigned to the given slot info id. Any slot info id also included will not be followed.</returns>
	IEnumerable<string> GetSlotAssignment(int slotInfoId);
	/// <summary>
	/// Gets the slot types assigned to the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The slot types.</returns>
	IEnumerable<SlotType> GetSlotAssignmentByMlfb(string mlfb);
	/// <summary>
	/// Gets the slot info for the given slot id.
	/// </summary>
	/// <param name="slotId">The slot id.</param>
	/// <returns>The slot info.</returns>
	SlotInfo GetSlotInfo(int slotId);
	/// <summary>
	/// Retrieves slot types for a given rack MLFB (Machine-Readable Format Identifier)
	/// within a specific device type and optional rack type.
	/// </summary>
	/// <param name="rackMlfb">The MLFB identifying the rack equipment</param>
	/// <param name="deviceTypeId">The identifier for the device type containing the slots</param>
	/// <param name="rackType">Optional filter for specific rack type. If null, all rack types are included.</param>
	/// <returns>
	/// An enumerable collection of <see cref="SlotType"/> objects representing available slot types 
	/// that match the specified criteria. Returns an empty collection if no matching slots are found.
	/// </returns>
	IEnumerable<SlotType> GetSlotTypes(string rackMlfb, string deviceTypeId, string rackType = null);
	/// <summary>
	/// Gets the first available mlfb substitute information for the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The substitute mlfb information.</returns>
	Tuple<string,string> GetSubstituteById(string mlfb);
	/// <summary>
	/// Gets the substitutes matching the given wild card.
	/// </summary>
	/// <param name="wildCard">The wild card.</param>
	/// <returns>The substitutes.</returns>
	IEnumerable<Tuple<string, string, string>> GetSubstitutesByWildCard(char wildCard);
	/// <summary>
	/// Gets the technical data for the given id.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <returns>The Technical values.</returns>
	IEnumerable<Tuple<string, ValueWithUnit>> GetTechnicalDatas(string id);
	/// <summary>
	/// Gets the technical text for the given id.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="culture">The culture.</param>
	/// <returns>The text.</returns>
	string GetTechnicalText(string id, CultureInfo culture);
	/// <summary>
	/// Gets the technical value text for the given value id.
	/// </summary>
	/// <param name="valueId">The value id.</param>
	/// <param name="culture">The culture.</param>
	/// <returns>The value text.</returns>
	string GetTechnicalValueText(string valueId, CultureInfo culture);
	/// <summary>
	/// Gets the text for the given id.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="textType">The text type for the database query</param>
	/// <param name="culture">The culture for the text to be requested.</param>
	/// <returns>The Text.</returns>
	string GetText(string id, string textType, CultureInfo culture);
	/// <summary>
	/// Gets the text for the given id, but assumes the id is a valid text node.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="culture">The culture for the text to be requested.</param>
	/// <returns>The text.</returns>
	string GetTextDirectly(string id, CultureInfo culture);
	/// <summary>
	/// Gets the Quantity Unit based on the given id.
	/// </summary>
	/// <param name="propertyKey">The value key defining the quantity.</param>
	/// <returns>The unit.</returns>
	Unit GetUnit(string propertyKey);
	/// <summary>
	/// Gets the xaml.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The xaml.</returns>
	IEnumerable<Tuple<string,string,string>> GetXamlProperties(string mlfb);
	/// <summary>
	/// Determines whether the device has childs or not.
	/// </summary>
	/// <param name="deviceTypeId">The device type id.</param>
	/// <param name="catalogPosition">The catalog position.</param>
	/// <returns><c>true</c> if has childs.; Otherwise, <c>false</c>.</returns>
	bool HasChilds(string deviceTypeId, string catalogPosition);
	/// <summary>
	/// Determines whether for the mlfb a slot config of the device type matches. That means they were order from each other.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <param name="deviceType">Type of the device.</param>
	/// <returns>true if true, otherwise false.</returns>
	bool HasSlotTypes(string mlfb, string deviceType);
	/// <summary>
	/// Determines whether the id id of an mlfb.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <returns><c>true</c> if id is article; Otherwise, <c>false</c>.</returns>
	bool IsIdArticle(string id);
	/// <summary>
	/// Determines whether an id with given mlfb is a member of the device type.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <param name="deviceTypeId">The device type id.</param>
	/// <returns>true if membership of deviceType, otherwise false.</returns>
	bool IsMemberOfDeviceType(string mlfb, string deviceTypeId);
	/// <summary>
	/// Finds articles of a certain device and a text.
	/// </summary>
	/// <param name="deviceTypeId">The id of the device.</param>
	/// <param name="text">The text.</param>
	/// <param name="culture">The culture.</param>
	/// <param name="resultWithDeviceTypeId">True if result include device type id, else False.</param>
	/// <returns>A Dictionary of mlfb/article pairs.</returns>
	List<string> SearchInCatalog(string deviceTypeId, string text, CultureInfo culture, bool resultWithDeviceTypeId);
	/// <summary>
	/// Gets unique technical data for a given technical description key (value key).
	/// </summary>
	/// <param name="key">The Technical description key</param>
	/// <param name="mlfbFilter">An optional request based filter for article mlfbs</param>
	/// <returns>A enumerable of technical values</returns>
	IEnumerable<ValueWithUnit> GetUniqueTechnicalValues(string key, Func<string, bool> mlfbFilter);
	/// <summary>
	/// Determines whether the specified item has a property with given key.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="key">The key.</param>
	/// <returns>true if the specified item has a property; otherwise, false.</returns>
	public bool HasProperty(string id, string key);
	/// <summary>
	/// Gets the group information for article with given mlfb
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	/// <returns>The list of Tuple with id and text id.</returns>
	IEnumerable<Tuple<string, string>> GetGroups(string mlfb);
	/// <summary>
	/// Get all properties with a string and a valuewithunit for a given mlfb
	/// </summary>
	/// <param name="mlfb">The mlfb of the article.</param>
	/// <returns>The Propertie item with id, value and unit</returns>
	IEnumerable<Tuple<string, string, ValueWithUnit>> GetAllPropertyItems(string mlfb);
	/// <summary>
	/// Gets a list of substitutes with a flag that flags a defined SubstituteFlag
	/// </summary>
	/// <param name="substituteFlags">The flag to look for</param>
	/// <returns>The Product statuses</returns>
	IEnumerable<IProductStatus> GetSubstituteByFlags(IEnumerable<string> substituteFlags);
	/// <summary>
	/// Gets the catalog with the catalog Id
	/// </summary>
	/// <param name="catalogId">The catalog id to search for</param>
	/// <returns>The Catalog items</returns>
	IEnumerable<CatalogItemEntity> GetCatalog(string catalogId);
	/// <summary>
	/// Gets the milestone for an device type.
	/// </summary>
	/// <param name="deviceTypeId">The device type id.</param>
	/// <returns>The milestone, default is unset 'null'.</returns>
	int? GetDeviceTypeMilestone(string deviceTypeId);
}
