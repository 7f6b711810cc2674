/*
 * Picks an IConfigurator from a name-keyed dictionary for a product series. The database adapter
 * maps the series id to an engine id. That id is converted to its ConfigurationEngines enum name,
 * which is used as the key. When there is no series id or no engine id, the Bravaza entry is used
 * instead. Every failed lookup throws InvalidOperationException.
 */
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ConfigurationEngineResolver;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;

namespace Shared.Plugin.SizerCore
{
	public class ConfigurationEngineResolver : IConfigurationEngineResolver
	{
		private readonly IDBAdapterForSysConstr _dBAdapterForSysConstr;
		private readonly Dictionary<string, IConfigurator> _configEngineDictionary;

		public ConfigurationEngineResolver(IDBAdapterForSysConstr dBAdapterForSysConstr, Dictionary<string, IConfigurator> configEngineDictionary)
		{
			_dBAdapterForSysConstr = dBAdapterForSysConstr;
			_configEngineDictionary = configEngineDictionary;
		}

		public IConfigurator ResolveEngine(int? productSeriesId)
		{
			// With a null dictionary the null-conditional yields null, and null > 0 is false, so
			// both a null and an empty dictionary throw.
			if (_configEngineDictionary?.Count > 0)
			{
				return Resolve(productSeriesId);
			}
			else
			{
				throw new InvalidOperationException("Resolving configuration engine failed. No configuration engine registered!");
			}
		}

		private IConfigurator Resolve(int? productSeriesId)
		{
			IConfigurator configurator;

			int? configEngine = null;

			if (productSeriesId.HasValue)
			{
				// A null adapter, like a series without an engine id, leaves configEngine null and
				// falls through to the Bravaza default instead of failing.
				configEngine = _dBAdapterForSysConstr?.GetConfigEngineIdFromSeriesId(productSeriesId.Value);
			}

			if (configEngine.HasValue)
			{
				// An id that is not a defined enum member converts to its number as text, so the
				// lookup fails and the message shows that number.
				if (!_configEngineDictionary.TryGetValue(((ConfigurationEngines)configEngine.Value).ToString(), out configurator))
				{
					throw new InvalidOperationException($"Resolving configuration engine failed. No {(ConfigurationEngines)configEngine.Value} configuration engine registered!");
				}
			}
			else
			{
				// if group/series has no configuration engine we use Bravaza as default configuration engine
				if (!_configEngineDictionary.TryGetValue(ConfigurationEngines.Bravaza.ToString(), out configurator))
				{
					throw new InvalidOperationException("Resolving configuration engine failed. No default configuration engine registered!");
				}
			}

			return configurator;
		}
	}
}
