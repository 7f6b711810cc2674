using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

/// <summary>
/// Load and get specific values from different xml files.
/// </summary>
public interface IXmlService
{
	/// <summary>
	/// Returns all properties which will be shown in the article name specification
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <param name="deviceType">The device type.</param>
	/// <returns>
	/// A dictionary containing the <see cref="PropertyGridItem"/> as keys and an IEnumerable of mlfb constraints as values
	/// </returns>
	Dictionary<PropertyGridItem, IEnumerable<Condition>> GetArticleProperties(DeviceFamily deviceFamily, DeviceType deviceType);

	/// <summary>
	/// Gets the compare properties.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	IEnumerable<string> GetCompareProperties(string deviceFamily);

	/// <summary>
	/// Gets the country iso code.
	/// </summary>
	string GetCountryIsoCode(string countryName);

	/// <summary>
	/// Returns all device informations as property grid items where a rule exists
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <returns>
	/// The <see cref="DecisionGraph"/>
	/// </returns>
	DecisionGraph GetDecisionGraph(DeviceFamily deviceFamily);

	/// <summary>
	/// Returns all device informations as property grid items where a rule exists
	/// </summary>
	/// <param name="deviceFamilyLayer">The device family layer as root node.</param>
	/// <returns>
	/// The <see cref="DecisionGraph"/>
	/// </returns>
	DecisionGraph GetDecisionGraph(ICatalogItem deviceFamilyLayer);

	/// <summary>
	/// Gets the device features.
	/// </summary>
	/// <param name="deviceType">Type of the device.</param>
	[Obsolete("GetDeviceFeatures(string,string) verwenden")]
	IEnumerable<string> GetDeviceFeatures(DeviceType deviceType);

	/// <summary>
	/// Gets the device features.
	/// </summary>
	/// <param name="familyName">The Device family name.</param>
	/// <param name="deviceTypeName">The Device type name.</param>
	IEnumerable<string> GetDeviceFeatures(string familyName, string deviceTypeName);

	/// <summary>
	/// Gets the device properties.
	/// </summary>
	/// <param name="deviceFamily">The Device family.</param>
	/// <param name="deviceType">Type of the device.</param>
	IList<PropertyGridItem> GetDeviceProperties(DeviceFamily deviceFamily, DeviceType deviceType);

	/// <summary>
	/// Gets the extends decision graph for device type.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <param name="deviceType">Type of the device.</param>
	DecisionGraph GetExtendDecisionGraphForDeviceType(DeviceFamily deviceFamily, DeviceType deviceType);

	/// <summary>
	/// Gets the hw config informations.
	/// </summary>
	/// <param name="deviceType">Type of the device.</param>
	IEnumerable<PropertyGridItem> GetHwConfigInformations(DeviceType deviceType);

	/// <summary>
	/// Gets the limits.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <param name="deviceType">Type of the device.</param>
	IEnumerable<PropertyGridItem> GetLimits(DeviceFamily deviceFamily, DeviceType deviceType);

	/// <summary>
	/// Gets the radio licence XML.
	/// </summary>
	XElement GetRadioLicenceXml();

	/// <summary>
	/// Builds the technical structure.
	/// </summary>
	/// <param name="productGroupId">The product group id.</param>
	IEnumerable<ITechnicalStructureObject> GetTechnicalStructure(string productGroupId);

	/// <summary>
	/// Gets the XML file by device family.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <returns>The device family xml element.</returns>
	XElement GetXmlFileByDeviceFamily(string deviceFamily);
	/// <summary>
	/// Gets the xml file by device family and device type.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <param name="deviceType">The device type.</param>
	XElement GetXmlFileByDeviceType(string deviceFamily, string deviceType);

	/// <summary>
	/// Gets the properties of the given context.
	/// </summary>
	/// <param name="deviceFamily">The device family.</param>
	/// <param name="deviceType">Type of the device.</param>
	/// <param name="ofContext">The context.</param>
	/// <returns>The properties.</returns>
	IEnumerable<PropertyGridItem> GetProperties(DeviceFamily deviceFamily, DeviceType deviceType, string ofContext);

	/// <summary>
	/// Gets the ipc software packages.
	/// </summary>
	/// <param name="deviceType">The device type.</param>
	/// <returns>The software packages.</returns>
	IEnumerable<string> GetIpcSoftwarePackages(string deviceType);
}
