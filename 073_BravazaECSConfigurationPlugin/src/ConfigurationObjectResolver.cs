/*
 * Maps the integer series id found in a configuration context to a configuration object name,
 * through the dictionary given at construction.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using System.Globalization;

namespace Bravaza.ECS.ConfigurationPlugin;

internal class ConfigurationObjectResolver
{
	private readonly IReadOnlyDictionary<int, string> _seriesToCfgObjectMap;
	public ConfigurationObjectResolver(IReadOnlyDictionary<int, string> seriesToCfgObjectMap)
	{
		_seriesToCfgObjectMap = seriesToCfgObjectMap;
	}

	/// <summary>
	/// SeriesID wins over SeriesId. A missing context, a missing key or a non-integer value looks
	/// up -1, and the result is null unless the map holds that id; for example, SeriesID "12"
	/// returns the entry for 12.
	/// </summary>
	public string? GetCfgObject(IOrderNumbers on, IConfigContext context)
	{
		// Obtain the new SeriesID (if present)
		object? cfgSeriesId = null;
		context?.ContextDictionary?.TryGetValue("SeriesID", out cfgSeriesId);
		if (cfgSeriesId == null)
		{
			context?.ContextDictionary?.TryGetValue("SeriesId", out cfgSeriesId); // notation in 9.0.1 SC
		}
		// Determine the new configObject
		if (!int.TryParse(Convert.ToString(cfgSeriesId, CultureInfo.InvariantCulture), out int seriesID))
		{
			seriesID = -1;
		}
		_seriesToCfgObjectMap.TryGetValue(seriesID, out string? cfgObject);

		if (cfgObject != null)
		{
			return cfgObject;
		}
		return null;
	}
}
