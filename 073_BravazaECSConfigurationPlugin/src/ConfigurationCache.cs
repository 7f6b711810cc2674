/*
 * Caches configuration results in a size-limited MemoryCache. The key is a string built from the
 * culture, the normalized order numbers, the sorted context entries, the option id and the option
 * value id. Each entry is set with size 1, so the size limit is a count of entries. GetInstance
 * returns Configuration and Status without the CoreConfiguration, while TakeInstance hands the
 * CoreConfiguration over and clears it in the entry. PutInstance stores a new triple, and when an
 * entry leaves the cache its eviction callback disposes any CoreConfiguration it still holds.
 * GetInstance, TakeInstance, PutInstance, Clear and Resize serialize on one lock object.
 */
using Microsoft.Extensions.Caching.Memory;
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using Bravaza.ProductConfigurator.Core.Configure;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using CoreConfiguration = Bravaza.ProductConfigurator.Core.Configure.Configuration;

namespace Bravaza.ECS.ConfigurationPlugin;

public class ConfigurationCache
{
    private const int _defaultSize = 32;

    /// <summary>
    /// Guards key building, lookups, writes, Clear and Resize, so each of them works against a
    /// single cache instance.
    /// </summary>
    private readonly object _lock;

    /// <summary>
    /// Cleared by Disable. Nothing sets it back to true, so a disabled cache cannot be re-created
    /// through Size.
    /// </summary>
    private bool _enabled;
    private int _size;
    /// <summary>
    /// Null when the size is zero or after Disable. Every member treats null as an empty cache that
    /// accepts no writes.
    /// </summary>
    private MemoryCache? _cache;

    public ConfigurationCache(int size = _defaultSize)
    {
        _lock = new object();

        _enabled = true;
        // Negative sizes clamp to 0. A size of 0 leaves _cache null, so every lookup misses and
        // PutInstance returns false.
        _size = Math.Max(0, size);
        if (size > 0)
        {
            // SizeLimit only bounds the entry count because every entry is set with Size 1; for
            // example, the default of 32 keeps at most 32 entries.
            _cache = new(new MemoryCacheOptions { SizeLimit = size });
        }
        else
        {
            _cache = null;
        }
    }

    public int Size
    {
        get
        {
            return _size;
        }
        set
        {
            if (_enabled)
            {
                Resize(value);
            }
        }
    }

    /// <summary>
    /// Drops the cache reference, so later Get, Take and Put calls behave as if the size were zero.
    /// </summary>
    public void Disable()
    {
        if (_enabled)
        {
            _enabled = false;
            Size = 0;
            _cache = null;
        }
    }

    /// <summary>
    /// A real change builds a new empty cache, which drops every entry at once. A value that clamps
    /// to the current size, such as -5 when the size is 0, keeps the current cache and its entries.
    /// </summary>
    private void Resize(int value)
    {
        lock (_lock)
        {
            int newSize = Math.Max(0, value);
            if (newSize != _size)
            {
                _size = Math.Max(0, newSize);
                if (newSize > 0)
                {
                    _cache = new(new MemoryCacheOptions { SizeLimit = newSize });
                }
                else
                {
                    _cache = null;
                }
            }
        }
    }

    /// <summary>
    /// Segments are joined with "@@@", and the parts of a secondary order number or context entry
    /// with "###". Secondary order numbers and context keys are sorted, so the same inputs in
    /// another order give the same key. A missing culture, option or option value adds an empty
    /// segment; with no secondaries, no context, no option and no value, the key ends in twelve @
    /// after the base type order number.
    /// </summary>
    private static string MakeKey(IOrderNumbers orderNumbers, IConfigContext context, CultureInfo? cultureInfo, IOption option, IOptionValue optionValue)
    {
        StringBuilder sb = new();

        sb.Append(cultureInfo?.Name ?? "");
        sb.Append("@@@");

        sb.Append(Mlfb.NormalizeMlfb(orderNumbers?.PrimaryOrderNumber!));
        sb.Append("@@@");

        sb.Append(Mlfb.NormalizeMlfb(orderNumbers?.BaseTypeOrderNumber!));
        sb.Append("@@@");

        if (orderNumbers?.SecondaryOrderNumbers != null)
        {
            // Null entries are skipped. The quantity is part of the key, so the same order number
            // with a different quantity gives a different key.
            foreach (IOrderNumberWithQuantity x in orderNumbers.SecondaryOrderNumbers.Where(x => x != null).OrderBy(x => x.OrderNumber).ToArray())
            {
                sb.Append(Mlfb.NormalizeMlfb(x.OrderNumber));
                sb.Append("###");
                sb.Append(x.Quantity);
                sb.Append("###");
            }
        }
        sb.Append("@@@");

        if (context?.ContextDictionary != null)
        {
            foreach (string key in context.ContextDictionary.Keys.OrderBy(x => x))
            {
                object value = context.ContextDictionary[key];
                sb.Append(key ?? "");
                sb.Append("###");
                // Context values of any type are turned into text through
                // ConfigurationBuilder.GenerateContextValueString before they join the key.
                sb.Append(ConfigurationBuilder.GenerateContextValueString(value));
                sb.Append("###");
            }
        }
        sb.Append("@@@");

        sb.Append(option?.OptionId ?? "");
        sb.Append("@@@");

        sb.Append(optionValue?.Id ?? "");

        return sb.ToString();
    }

    /// <summary>
    /// The CoreConfiguration slot is always null here, which leaves ownership of that object with
    /// the entry. A miss, or an absent cache, gives three nulls.
    /// </summary>
    public (Configuration?, CoreConfiguration?, ConfigurationStatus?) GetInstance(IOrderNumbers orderNumbers, IConfigContext context, CultureInfo? cultureInfo, IOption? option = null, IOptionValue? optionValue = null, bool dispose = false)
    {
        lock (_lock)
        {
            string key = MakeKey(orderNumbers, context, cultureInfo, option, optionValue);

            // Use of TryGetValue
            if (_cache?.TryGetValue(key, out ConfigurationCacheObject? configCfgObj) == true)
            {
                return (configCfgObj?.Configuration, null, configCfgObj?.Status);
            }
            return (null, null, null);
        }
    }

    /// <summary>
    /// The caller takes over the cached CoreConfiguration, and the entry's copy is cleared, so the
    /// eviction callback will not dispose it. A second call with the same key still gets
    /// Configuration and Status but null for the CoreConfiguration.
    /// </summary>
    public (Configuration?, CoreConfiguration?, ConfigurationStatus?) TakeInstance(IOrderNumbers orderNumbers, IConfigContext context, CultureInfo? cultureInfo, IOption? option = null, IOptionValue? optionValue = null, bool dispose = false)
    {
        lock (_lock)
        {
            string key = MakeKey(orderNumbers, context, cultureInfo, option, optionValue);

            // Use of TryGetValue
            if (_cache?.TryGetValue(key, out ConfigurationCacheObject? configCfgObj) == true)
			{
				CoreConfiguration? coreConfiguration = configCfgObj?.CoreConfiguration;

                if (configCfgObj != null)
				{
					configCfgObj.CoreConfiguration = null; // remove it from the cache
				}

                return (configCfgObj?.Configuration, coreConfiguration, configCfgObj?.Status);
            }

			return (null, null, null);
        }
    }

    public bool PutInstance(IOrderNumbers oldOrderNumber, IOrderNumbers newOrderNumber, IConfigContext context, CultureInfo? cultureInfo, IOption option, IOptionValue optionValue, (Configuration?, CoreConfiguration?, ConfigurationStatus?) newValue)
    {
        lock (_lock)
        {
            if (_cache == null)
            {
				return false;
			}

            // The key we use to check if we could (re)use the cached configuration 
            string key = MakeKey(oldOrderNumber, context, cultureInfo, option, optionValue);

            // The new key that we need to write to the cache. In all cases satisifed except 1, the key is same as the
            // key, but the order number of the configuration will have changed. In the 1 case that this is not true,
            // the value added to the cache will be the same as the configuration that was taken out. Currently, this
            // can only happen (AFAIK) during the reshuffle, when order number of the current configuration is same
            // as the revert back order number configuration. 
            string newKey = MakeKey(newOrderNumber, context, cultureInfo, option, optionValue);

            // True when the order number change alters the key, false when the old and new keys
            // match. The entry is written in both cases.
            bool result = newKey != key;

            ConfigurationCacheObject cacheValue = new()
            {
                Key = newKey,
                Configuration = newValue.Item1,
                CoreConfiguration = newValue.Item2,
                Status = newValue.Item3
            };

            // The callback disposes this entry's CoreConfiguration when the entry is evicted,
            // removed or replaced.
            MemoryCacheEntryOptions cacheOptions = new MemoryCacheEntryOptions()
			{
                Size = 1, // size of cached items is 1 always
			}
			.RegisterPostEvictionCallback(EvictionCallback);

			// If newKey already holds an entry, Set replaces it and the prior entry's callback
			// disposes its CoreConfiguration, unless that object was taken out earlier. An entry
			// under the old key stays in place.
			_cache.Set(newKey, cacheValue, cacheOptions);

            return result;
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            if (_cache == null)
            {
                return;
            }

            // Evicts every entry first, so the eviction callbacks dispose their CoreConfigurations,
            // then replaces the MemoryCache and disposes the old one.
            MemoryCache oldCache = _cache;
            oldCache.Compact(1.0);
            if (_size > 0)
            {
                _cache = new(new MemoryCacheOptions { SizeLimit = _size });
                oldCache.Dispose();
            }
        }
    }

    private void Remove(string? key)
    {
        if (key == null)
        {
            return;
        }

        if (_cache == null)
        {
            return;
        }

        // Use of TryGetValue
        if (_cache.TryGetValue(key, out _))
        {
			_cache.Remove(key);
        }
    }

    /// <summary>
    /// Runs for every eviction reason, including Replaced and compaction. Its value is the
    /// ConfigurationCacheObject stored by PutInstance.
    /// </summary>
    private void EvictionCallback(object key, object? value, EvictionReason reason, object? state)
    {
        if (value == null)
        {
            return;
        }

        ConfigurationCacheObject configCacheObject = (ConfigurationCacheObject)value;
        configCacheObject.CoreConfiguration?.Dispose();
        configCacheObject.CoreConfiguration = null;
    }

    /// <summary>
    /// Process-wide instance with the default size of 32.
    /// </summary>
    public static ConfigurationCache Shared = new();
}

/// <summary>
/// Value stored per key. Key records the key the entry was written under. CoreConfiguration is
/// cleared by TakeInstance or by the eviction callback.
/// </summary>
[SuppressMessage("Major Bug", "S1104:Fields should not have public accessibility", Justification = "Used to check public properties equality")]
internal class ConfigurationCacheObject
{
    public Configuration? Configuration { get; set; }
    public CoreConfiguration? CoreConfiguration { get; set; }
    public ConfigurationStatus? Status { get; set; }

    public string? Key { get; set; }
}
