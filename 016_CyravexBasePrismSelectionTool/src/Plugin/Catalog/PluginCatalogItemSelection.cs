/*
 * Bridges catalog UI items to plugin-supplied selection and value callbacks by unwrapping plugin
 * catalog items to their wrapped plugin objects. Each callback is optional: when it is absent, or
 * the item is not a plugin item of the expected kind, queries return null or false instead of
 * failing.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

#nullable enable

internal class PluginCatalogItemSelection : IItemSelection
{
	private readonly ICatalogSelection? _selection;

	private readonly ICatalogValueSetter? _valueSetter;

	private readonly ICatalogValuesSetter? _valuesSetter;

	public PluginCatalogItemSelection(ICatalogSelection? selection, ICatalogValueSetter? valueSetter, ICatalogValuesSetter? valuesSetter)
	{
		_selection = selection;
		_valueSetter = valueSetter;
		_valuesSetter = valuesSetter;
	}

	public int? GetValue(ICatalogItem catalogItem)
	{
		if (_valueSetter is null)
		{
			return null;
		}
		if (catalogItem is PluginCatalogConfiguratorItem pluginCatalogConfiguratorItem)
		{
			return _valueSetter.GetValue(pluginCatalogConfiguratorItem._item);
		}
		return null;
	}

	public int? GetMax(ICatalogItem catalogItem)
	{
		if (_valueSetter is null)
		{
			return null;
		}
		if (catalogItem is PluginCatalogConfiguratorItem pluginCatalogConfiguratorItem)
		{
			return _valueSetter.GetMax(pluginCatalogConfiguratorItem._item);
		}
		return null;
	}

	public int? GetMin(ICatalogItem catalogItem)
	{
		if (_valueSetter is null)
		{
			return null;
		}
		if (catalogItem is PluginCatalogConfiguratorItem pluginCatalogConfiguratorItem)
		{
			return _valueSetter.GetMin(pluginCatalogConfiguratorItem._item);
		}
		return null;
	}

	public int? GetMax(List<ICatalogItem> catalogItems, ICatalogItem catalogItem)
	{
		if (_valuesSetter is null)
		{
			return null;
		}
		// All listed items must be plugin configurator items; a single other item makes the result
		// null rather than passing a partial list.
		if (catalogItem is PluginCatalogConfiguratorItem pluginCatalogConfiguratorItem && catalogItems.All((ICatalogItem i) => i is PluginCatalogConfiguratorItem))
		{
			IEnumerable<CatalogConfiguratorItem> collection = catalogItems.Cast<PluginCatalogConfiguratorItem>().Select((PluginCatalogConfiguratorItem i) => i._item);
			return _valuesSetter.GetMax(collection, pluginCatalogConfiguratorItem._item);
		}
		return null;
	}

	public bool IsSelected(ICatalogItem catalogItem)
	{
		if (_selection is null)
		{
			return false;
		}
		if (catalogItem is PluginCatalogConfiguratorItem pluginCatalogConfiguratorItem)
		{
			return _selection.IsSelected(pluginCatalogConfiguratorItem._item);
		}
		// Selection is the only query that also accepts plugin articles; the value queries handle
		// configurator items only.
		if (catalogItem is PluginCatalogArticle pluginCatalogArticle)
		{
			return _selection.IsSelected(pluginCatalogArticle._item);
		}
		return false;
	}
}
