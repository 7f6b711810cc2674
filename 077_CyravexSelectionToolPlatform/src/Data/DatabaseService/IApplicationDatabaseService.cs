using System.Globalization;

namespace Cyravex.SelectionTool.Platform.Data.DatabaseService;

/// <summary>
/// The application database service.
/// </summary>
public interface IApplicationDatabaseService
{
	/// <summary>
	/// Gets the application texts as the text id corresponds to text id of application properties.
	/// </summary>
	/// <param name="id">The path.</param>
	/// <param name="propertyKey">The value key.</param>
	/// <returns>The properties of the given path.</returns>
	IEnumerable<string> GetApplicationPropertyValue(string id, string propertyKey);
	/// <summary>
	/// Get the application text from the database with given culture info.
	/// </summary>
	/// <param name="textId"> the id of the text.</param>
	/// <param name="cultureInfo">the culture info to get the text</param>
	string GetApplicationText(string textId, CultureInfo cultureInfo);
}
