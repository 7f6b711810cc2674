/*
 * Base for catalog data providers: every virtual query returns an empty sequence unless a subclass
 * overrides it, so a provider overrides only the data it actually supplies.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;

#nullable enable

public abstract class DataSource
{
	/// <summary>
	/// As iterator methods, these defaults yield nothing and never read their arguments, so a null
	/// parent or culture does no harm here.
	/// </summary>
	public virtual IEnumerable<ICatalogItem> GetCatalogEntries(ICatalogItem parent)
	{
		yield break;
	}

	public virtual IEnumerable<Tuple<string, string>> GetGroups()
	{
		yield break;
	}

	public virtual IEnumerable<KeyValuePair<string, string>> GetProductTexts(CultureInfo culture)
	{
		yield break;
	}

	public virtual IEnumerable<Tuple<string, string, ValueWithUnit>> GetProperties()
	{
		yield break;
	}

	public virtual IEnumerable<string> GetDeviceTypeIds()
	{
		yield break;
	}

	public virtual IEnumerable<Tuple<string, string, object?>> GetGraphics(string id, ImageTypes imageType)
	{
		yield break;
	}
}
