using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.Provider;

/// <summary>
/// A data provider, which provides articles by MLFB or requests and asynchronous completion.
/// </summary>
public interface IProductDataProvider
{
	/// <summary>
	/// Determines whether this <paramref name="mlfb"/> can be found as article.
	/// </summary>
	/// <param name="mlfb">The Mlfb(6ES...).</param>
	/// <returns><c>True</c> if can be found.</returns>
	bool IsFor(string mlfb);

	/// <summary>
	/// Gets the property.
	/// </summary>
	/// <param name="mlfb">The Mlfb.</param>
	/// <param name="propertyKey">The properties key.</param>
	/// <returns>The value with unit.</returns>
	ValueWithUnit GetProperty(string mlfb, string propertyKey);

	/// <summary>
	/// Gets the properties by identifier.
	/// </summary>
	/// <param name="mlfb">The Mlfb.</param>
	/// <returns>The Properties.</returns>
	IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesById(string mlfb);

	/// <summary>
	/// Gets the properties by key.
	/// </summary>
	/// <param name="propertyKey">The property key.</param>
	/// <returns>The Properties.</returns>
	IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesByKey(string propertyKey);

	/// <summary>
	/// Gets the technical data based on the given mlfb.
	/// </summary>
	/// <param name="mlfb">The mlfb.</param>
	ValueWithUnit GetBasedOnMlfb(string mlfb);
}
