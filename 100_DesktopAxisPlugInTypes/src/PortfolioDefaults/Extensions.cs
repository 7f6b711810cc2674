using System;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.PlugIn.Types.PortfolioDefaults;

/// <summary>
/// Defines known settings defaults for the portfolio.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// Copies and persists the source <paramref name="key"/> value if set otherwise it persists the
	/// <paramref name="defaultValue"/>.
	/// </summary>
	/// <param name="source">Is the object that is read from are the mandatory properties.</param>
	/// <param name="target">Is the object that is modified with the mandatory default settings.</param>
	/// <param name="key">Is the persistency key that is to be copied.</param>
	/// <param name="defaultValue">Is the default value to be persisted in case of not set.</param>
	public static void CopyInt(this IReadOnlyPropertyContainer source, IPropertyContainer target,
		string key, int defaultValue)
	{
		// A stored value, even zero, is copied as is; only an absent key falls back to the
		// default.
		int? value = source.RestoreInt(key);
		if (value != null)
		{
			target.StoreInt(key, value.Value);
		}
		else
		{
			target.StoreInt(key, defaultValue);
		}
	}

	/// <summary>
	/// Copies and persists the source <paramref name="key"/> value if set otherwise it persists the
	/// <paramref name="defaultValue"/>.
	/// </summary>
	/// <param name="source">Is the object that is read from are the mandatory properties.</param>
	/// <param name="target">Is the object that is modified with the mandatory default settings.</param>
	/// <param name="key">Is the persistency key that is to be copied.</param>
	/// <param name="defaultValue">Is the default value to be persisted in case of not set.</param>
	public static void CopyBool(this IReadOnlyPropertyContainer source, IPropertyContainer target,
		string key, bool defaultValue)
	{
		// A stored false is copied; the default applies only when the key is absent.
		bool? value = source.RestoreBool(key);
		if (value != null)
		{
			target.StoreBool(key, value.Value);
		}
		else
		{
			target.StoreBool(key, defaultValue);
		}
	}

	/// <summary>
	/// Copies and persists the source <paramref name="key"/> value if set otherwise it persists the
	/// <paramref name="defaultValue"/>.
	/// </summary>
	/// <param name="source">Is the object that is read from are the mandatory properties.</param>
	/// <param name="target">Is the object that is modified with the mandatory default settings.</param>
	/// <param name="key">Is the persistency key that is to be copied.</param>
	/// <param name="defaultValue">Is the default value to be persisted in case of not set.</param>
	public static void CopyEnum<T>(this IReadOnlyPropertyContainer source, IPropertyContainer target,
		string key, T defaultValue)
		where T : struct, Enum
	{
		// Any stored enum value is copied unchanged; the default applies only when the key is
		// absent.
		T? value = source.RestoreEnum<T>(key);
		if (value != null)
		{
			target.StoreEnum(key,value.Value);
		}
		else
		{
			target.StoreEnum(key,defaultValue);
		}
	}

	/// <summary>
	/// Copies and persists the source <paramref name="key"/> value if set otherwise it persists the
	/// <paramref name="defaultValue"/>.
	/// </summary>
	/// <param name="source">Is the object that is read from are the mandatory properties.</param>
	/// <param name="target">Is the object that is modified with the mandatory default settings.</param>
	/// <param name="key">Is the persistency key that is to be copied.</param>
	/// <param name="defaultValue">Is the default value to be persisted in case of not set.</param>
	public static void CopyNumericInput(this IReadOnlyPropertyContainer source, IPropertyContainer target,
		string key, NumericInputValue defaultValue)
	{
		// The value is always restored in the power unit group, whatever the key, and the two null
		// arguments are passed through unchanged.
		var value = source.RestoreNumericInputValue(key, UnitGroupId.Power, null, null);
		if (value != null)
		{
			target.StoreNumericInputValue(key, value);
		}
		else
		{
			target.StoreNumericInputValue(key, defaultValue);
		}
	}

	/// <summary>
	/// Copies and persists the source <paramref name="key"/> value if set otherwise it persists the
	/// <paramref name="defaultValue"/>.
	/// </summary>
	/// <param name="source">Is the object that is read from are the mandatory properties.</param>
	/// <param name="target">Is the object that is modified with the mandatory default settings.</param>
	/// <param name="key">Is the persistency key that is to be copied.</param>
	/// <param name="defaultValue">Is the default value to be persisted in case of not set.</param>
	public static void CopySZDouble(this IReadOnlyPropertyContainer source, IPropertyContainer target,
		string key, SZDouble? defaultValue)
	{
		// With no stored value and a null default, nothing is written, so any existing target
		// value for the key stays in place.
		SZDouble? value = source.RestoreSZDouble(key) ?? defaultValue;
		if (value != null)
		{
			target.StoreSZDouble(key, value.Value);
		}
	}

	/// <summary>
	/// Copies and persists the source <paramref name="key"/> value if set otherwise it persists the
	/// <paramref name="defaultValue"/>.
	/// </summary>
	/// <param name="source">Is the object that is read from are the mandatory properties.</param>
	/// <param name="target">Is the object that is modified with the mandatory default settings.</param>
	/// <param name="key">Is the persistency key that is to be copied.</param>
	/// <param name="defaultValue">Is the default value to be persisted in case of not set.</param>
	public static void CopyString(this IReadOnlyPropertyContainer source, IPropertyContainer target,
		string key, string defaultValue = null)
	{
		// An empty stored string still counts as set and is copied; an empty or null default
		// writes nothing and leaves the target untouched.
		string value = source.RestoreString(key);
		if (value != null)
		{
			target.StoreString(key, value);
		}
		else if (!string.IsNullOrEmpty(defaultValue))
		{
			target.StoreString(key, defaultValue);
		}
	}
}
