/*
 * Adapts plugin catalog entries to the DataSource queries: catalog items filtered by parent, group
 * memberships, localized texts and per-entry properties. Entries are linked to one another through
 * their position strings. A device type entry's TextShort property value is the key of the short
 * text that GetProductTexts emits for it. Per-entry failures are logged and the entry is skipped.
 */
using System.IO;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;

#nullable enable

internal class PluginCatalogDataSource : DataSource
{
	private readonly IAppAssemblyService _appAssemblyService;

	/// <summary>
	/// Copied to a list so every query sees the same entries and the source is enumerated only
	/// once.
	/// </summary>
	private readonly IEnumerable<PluginCatalogEntry> _entries;

	public PluginCatalogDataSource(IEnumerable<PluginCatalogEntry> entries, IAppAssemblyService appAssemblyService)
	{
		_appAssemblyService = appAssemblyService;
		_entries = entries.ToList();
	}

	private static Tuple<string, string, ValueWithUnit> CreateDeviceTypeProperty(PluginCatalogDeviceTypeEntry entry)
	{
		return Tuple.Create(entry.GetPosition(), "SpecificDeviceType", entry.DeviceType.GetId().As(Unit.String));
	}

	private static Tuple<string, string, ValueWithUnit> CreateDeviceTypeProperty(PluginCatalogExtensibleGroupTypeEntry entry)
	{
		return Tuple.Create(entry.GetPosition(), "SpecificDeviceType", entry.ExtensibleGroupType.GetId().As(Unit.String));
	}

	private static Tuple<string, string, ValueWithUnit> CreateTextShortProperty(PluginCatalogDeviceTypeEntry entry)
	{
		return Tuple.Create(entry.GetPosition(), "TextShort", (entry.GetPosition() + "_TextShort").As(Unit.String));
	}

	private static Tuple<string, string, ValueWithUnit> CreateTextShortProperty(PluginCatalogExtensibleGroupTypeEntry entry)
	{
		return Tuple.Create(entry.GetPosition(), "TextShort", (entry.GetPosition() + "_TextShort").As(Unit.String));
	}

	/// <summary>
	/// A null parent returns every entry; otherwise only direct children by position are kept. An
	/// item whose construction throws is logged and left out.
	/// </summary>
	public override IEnumerable<ICatalogItem> GetCatalogEntries(ICatalogItem? parent)
	{
		List<ICatalogItem> list = new List<ICatalogItem>();
		foreach (PluginCatalogEntry entry in _entries)
		{
			try
			{
				string pluginRelativePath = GetPluginRelativePath(entry);
				PluginCatalogItem pluginCatalogItem = new PluginCatalogItem(entry, parent, pluginRelativePath);
				if (parent is null || IsParentOf(parent, pluginCatalogItem))
				{
					list.Add(pluginCatalogItem);
				}
			}
			catch (Exception ex)
			{
				GLog.Error(this, ex);
			}
		}
		return list;
	}

	/// <summary>
	/// Only device type entries contribute groups, one (group, position) pair per group name.
	/// </summary>
	public override IEnumerable<Tuple<string, string>> GetGroups()
	{
		List<Tuple<string, string>> list = new List<Tuple<string, string>>();
		foreach (PluginCatalogDeviceTypeEntry item in _entries.OfType<PluginCatalogDeviceTypeEntry>())
		{
			try
			{
				foreach (string @group in item.GetGroups())
				{
					list.Add(Tuple.Create(@group, item.GetPosition()));
				}
			}
			catch (Exception ex)
			{
				GLog.Error(this, ex);
			}
		}
		return list;
	}

	private static string GetPluginPath(PluginCatalogEntry entry)
	{
		return Path.GetDirectoryName(entry.GetType().Assembly.Location) ?? "";
	}

	/// <summary>
	/// Gives the folder of the assembly defining the entry's concrete type, relative to the
	/// application assembly directory.
	/// </summary>
	private string GetPluginRelativePath(PluginCatalogEntry catalogEntry)
	{
		string assemblyDirectory = _appAssemblyService.AssemblyDirectory;
		string pluginPath = GetPluginPath(catalogEntry);
		return PathHelper.GetRelativePath(assemblyDirectory, pluginPath);
	}

	/// <summary>
	/// The two passes each sit in a single try, so a throwing entry ends its own pass but keeps
	/// what was already added.
	/// </summary>
	public override IEnumerable<KeyValuePair<string, string>> GetProductTexts(CultureInfo culture)
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		try
		{
			foreach (PluginCatalogEntry entry in _entries)
			{
				list.Add(new KeyValuePair<string, string>(entry.GetPosition(), entry.GetText(culture)));
			}
		}
		catch (Exception ex)
		{
			GLog.Error(this, ex);
		}
		try
		{
			foreach (PluginCatalogDeviceTypeEntry item in _entries.OfType<PluginCatalogDeviceTypeEntry>())
			{
				// Key "<position>_TextShort" matches the value CreateTextShortProperty gives this
				// entry.
				list.Add(new KeyValuePair<string, string>(item.GetPosition() + "_TextShort", item.DeviceType.GetShortText(culture)));
			}
		}
		catch (Exception ex2)
		{
			GLog.Error(this, ex2);
		}
		return list;
	}

	/// <summary>
	/// Lazy; yields up to two properties per entry, SpecificDeviceType and TextShort, and only for
	/// device type or extensible group type entries.
	/// </summary>
	public override IEnumerable<Tuple<string, string, ValueWithUnit>> GetProperties()
	{
		foreach (PluginCatalogEntry entry in _entries)
		{
			Tuple<string, string, ValueWithUnit>? deviceTypeProperty = TryCreateDeviceType(entry);
			if (deviceTypeProperty != null)
			{
				yield return deviceTypeProperty;
			}
			Tuple<string, string, ValueWithUnit>? textShortProperty = TryCreateTextShortProperty(entry);
			if (textShortProperty != null)
			{
				yield return textShortProperty;
			}
		}
	}

	private static bool IsParentOf(ICatalogItem parent, PluginCatalogItem child)
	{
		if (child.Position.StartsWith(parent.Position + ".") && child.Position.Count((char c) => c == '.') == parent.Position.Count((char c) => c == '.') + 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns null both for other entry kinds and when building the property throws, so
	/// GetProperties skips either case.
	/// </summary>
	private Tuple<string, string, ValueWithUnit>? TryCreateDeviceType(PluginCatalogEntry entry)
	{
		try
		{
			if (entry is PluginCatalogDeviceTypeEntry entry2)
			{
				return CreateDeviceTypeProperty(entry2);
			}
			if (entry is PluginCatalogExtensibleGroupTypeEntry entry3)
			{
				return CreateDeviceTypeProperty(entry3);
			}
		}
		catch (Exception ex)
		{
			GLog.Error(this, ex);
		}
		return null;
	}

	private Tuple<string, string, ValueWithUnit>? TryCreateTextShortProperty(PluginCatalogEntry entry)
	{
		try
		{
			if (entry is PluginCatalogDeviceTypeEntry entry2)
			{
				return CreateTextShortProperty(entry2);
			}
			if (entry is PluginCatalogExtensibleGroupTypeEntry entry3)
			{
				return CreateTextShortProperty(entry3);
			}
		}
		catch (Exception ex)
		{
			GLog.Error(this, ex);
		}
		return null;
	}
}
