using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.DatabaseService;

/// <summary>
/// The data source extension interface.
/// </summary>
public interface IDataSourceExtension
{
	/// <summary>
	/// Returns a List with all available catalog item.
	/// </summary>
	/// <param name="parent">Parent to retrieve children (if null: root)</param>
	/// <returns>List of CatalogItems.</returns>
	IEnumerable<ICatalogItem> GetCatalogItems(ICatalogItem parent);

	/// <summary>
	/// Returns a list of all used Devices.
	/// </summary>
	/// <returns>List of Tuples. Item1: Id of Device.</returns>
	IEnumerable<string> GetDeviceTypeIds();

	/// <summary>
	/// Returns a List of all group items with the id and text id.
	/// </summary>
	/// <returns>List of Tuples. Item1: Id, Item2: TextId</returns>
	IEnumerable<Tuple<string, string>> GetGroups();

	/// <summary>
	/// Get all available graphics.
	/// </summary>
	/// <param name="id">The id.</param>
	/// <param name="imageType">Type of the image.</param>
	/// <returns>List of x-coord, y-coord and graphic.</returns>
	IEnumerable<Tuple<string, string, object>> GetGraphics(string id, ImageTypes imageType);

	/// <summary>
	/// Returns a List with all texts of a culture.
	/// </summary>
	/// <param name="culture">Used culture.</param>
	/// <returns>List of ids and translations.</returns>
	IEnumerable<KeyValuePair<string, string>> GetProductTexts(System.Globalization.CultureInfo culture);

	/// <summary>
	/// Returns a List with all available properties.
	/// </summary>
	/// <returns>List of Tuples. Item1: Value key, Item2: Device id, Item3: Value with Unit</returns>
	IEnumerable<Tuple<string, string, ValueWithUnit>> GetProperties();
}
