/*
 * Stores per-plugin user settings in a shared ICustomUserSettings. Each key is the plugin guid's
 * default text followed directly by the setting key, so "Theme" for plugin P is stored under P's
 * guid text plus "Theme" with no separator. Strings are written as is; every other value, and
 * removal, goes through JSON. The overloads without a guid forward to the guid overloads with the
 * id given at construction, and every guid overload throws InvalidOperationException for
 * Guid.Empty.
 */
using System.Runtime.Serialization;
using System.Text.Json;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	internal class UserSettings : IUserSettings
	{
		private readonly Guid _id;
		private readonly ICustomUserSettings _settings;

		public UserSettings(Guid id, ICustomUserSettings settings)
		{
			_settings = settings;
			_id = id;
		}

		public TValue? GetValue<TValue>(string key)
		{
			return GetValue<TValue>(_id, key);
		}

		public void Remove(string key)
		{
			Remove(_id, key);
		}

		public void SetValue(string key, ISerializable value)
		{
			SetValue(_id, key, value);
		}

		public void SetValue(string key, string value)
		{
			SetValue(_id, key, value);
		}

		public void SetValue(string key, bool value)
		{
			SetValue(_id, key, value);
		}

		public void SetValue(string key, int value)
		{
			SetValue(_id, key, value);
		}

		public void SetValue(string key, long value)
		{
			SetValue(_id, key, value);
		}

		public void SetValue(string key, double value)
		{
			SetValue(_id, key, value);
		}

		public TValue? GetValue<TValue>(Guid pluginId, string key)
		{
			if (pluginId == Guid.Empty)
			{
				throw new InvalidOperationException("Use overloads with plugin guid in TST cloud.");
			}

			var val = _settings.Get(pluginId + key);
			if (val == null)
			{
				return default;
			}

			// Strings are returned raw because SetValue for strings stores them without JSON
			// quoting.
			if (typeof(TValue) == typeof(string))
			{
				return (TValue)(object)val;
			}

			// A stored value that does not parse as TValue, including the empty string written by
			// Remove, yields default instead of throwing.
			try
			{
				return JsonSerializer.Deserialize<TValue>(val);
			}
			catch
			{
				return default;
			}
		}

		public void Remove(Guid pluginId, string key)
		{
			// Removal keeps the key and stores an empty string through SetJsonInternal.
			SetJsonInternal(pluginId, key, null);
		}

		public void SetValue(Guid pluginId, string key, ISerializable value)
		{
			SetJsonInternal(pluginId, key, value);
		}

		public void SetValue(Guid pluginId, string key, string value)
		{
			SetStringInternal(pluginId, key, value);
		}

		public void SetValue(Guid pluginId, string key, bool value)
		{
			SetJsonInternal(pluginId, key, value);
		}

		public void SetValue(Guid pluginId, string key, int value)
		{
			SetJsonInternal(pluginId, key, value);
		}

		public void SetValue(Guid pluginId, string key, long value)
		{
			SetJsonInternal(pluginId, key, value);
		}

		public void SetValue(Guid pluginId, string key, double value)
		{
			SetJsonInternal(pluginId, key, value);
		}

		private void SetStringInternal(Guid pluginId, string key, string value)
		{
			if (pluginId == Guid.Empty)
			{
				throw new InvalidOperationException("Use overloads with pluging guid in TST cloud.");
			}

			_settings.Set(pluginId + key, value);
		}

		private void SetJsonInternal(Guid pluginId, string key, object? value)
		{
			if (pluginId == Guid.Empty)
			{
				throw new InvalidOperationException("Use overloads with pluging guid in TST cloud.");
			}

			if (value == null)
			{
				_settings.Set(pluginId + key, string.Empty);
				return;
			}

			// System.Text.Json writes numbers and booleans as plain JSON literals, which GetValue
			// reads back with the same serializer.
			var json = JsonSerializer.Serialize(value);
			_settings.Set(pluginId + key, json);
		}
	}
}
