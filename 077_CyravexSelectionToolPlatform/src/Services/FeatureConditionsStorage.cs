/*
 * Loads feature conditions keyed by feature id from a configured main file and from every
 * features.json file found beneath the plug-in directories, merges them, validates them and caches
 * the result. GetKeyValue fills the cache on its first call under a lock, and RefreshAsync clears
 * it so the next GetKeyValue reads all files again.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text.Json;
using Cyravex.Annotations;
using Cyravex.Base.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Services;
using Cyravex.Business.Configuration;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;
using Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;
using Cyravex.SelectionTool.Platform.Services.FeatureServiceJson;

namespace Cyravex.SelectionTool.Platform.Services
{
    public class FeatureConditionsStorage : IFeatureConditionsStorage
    {
        #region Internals

        private readonly IAppAssemblyService _appAssemblyService;

        private readonly IConfiguration _configuration;

        /// <summary>
        /// Null until the first GetKeyValue call and again after RefreshAsync; it is replaced as a
        /// whole rather than edited.
        /// </summary>
        private Dictionary<Guid, FeatureConditions> _data;

        /// <summary>
        /// Serializes filling and clearing of _data, so that concurrent first calls load the files
        /// only once.
        /// </summary>
        private readonly object _lockObject = new();

        #endregion

        #region Constructor(s)

        [UsedImplicitly]
        public FeatureConditionsStorage(IConfiguration configuration, IAppAssemblyService appAssemblyService)
        {
            _configuration = configuration;

            _appAssemblyService = appAssemblyService;
        }

        #endregion

        #region Private methods

        private IEnumerable<string> GetPluginConditionsFilePaths()
        {
            // If listing the plug-in directories throws, the load goes on with the main file
            // alone; each directory is searched recursively for files named exactly features.json.
            try
            {
                return PluginPaths
                    .GetAllPluginDirectories(_appAssemblyService, _configuration)
                    .SelectMany(d => Directory.EnumerateFiles(d, "features.json", SearchOption.AllDirectories));
            }
            catch (Exception)
            {
                return [];
            }
        }

        /// <summary>
        /// A missing path setting or a missing main file throws directly, while any failure during
        /// reading, parsing or validation is logged and rethrown wrapped with the main file's path.
        /// </summary>
        private Dictionary<Guid, FeatureConditions> LoadConditions()
        {
            string featurefilePath = _configuration.FeatureConditionsFile;

            if (string.IsNullOrEmpty(featurefilePath))
            {
                throw new FeatureServiceException($"No feature conditions file path set.");
            }

            // A relative setting is read under the program's folder, where the plug-ins' files are found too.
            featurefilePath = Path.Combine(_appAssemblyService.AssemblyDirectory, featurefilePath);

            if (!System.IO.File.Exists(featurefilePath))
            {
                throw new FileNotFoundException("Feature conditions file features.json does not exist.", featurefilePath);
            }

            Dictionary<Guid, FeatureConditions> allConditions = [];
            try
            {
                // The main file is merged first and the plug-in files follow in enumeration order,
                // each through AddRange with the flag set to true.
                allConditions.AddRange(LoadConditions(System.IO.File.ReadAllText(featurefilePath))!, true);

                string[] pluginConditionsFilePaths = GetPluginConditionsFilePaths().ToArray();
                if (pluginConditionsFilePaths.Length > 0)
                {
                    foreach (string filePath in pluginConditionsFilePaths)
                    {
                        allConditions.AddRange(LoadConditions(System.IO.File.ReadAllText(filePath))!, true);
                    }
                }

                // Validation runs once on the merged set, so a plug-in entry is checked just like
                // a main-file entry.
                ValidateConditions(allConditions);
            }
            catch (Exception e)
            {
                FeatureServiceException featureServiceException = new($"Could not load conditions (File:{featurefilePath})", e);
                GLog.Error(this, featureServiceException);
                throw featureServiceException;
            }

            return allConditions;
        }

        /// <summary>
        /// Parses one JSON list with the custom converter and keys each entry by ForFeature.
        /// </summary>
        private Dictionary<Guid, FeatureConditions> LoadConditions([NotNull] string conditionsJson)
        {
            Dictionary<Guid, FeatureConditions> result = [];

            try
            {
                JsonSerializerOptions options = new() { Converters = { new ListOfFeatureConditionsConverter() } };

                foreach (FeatureConditions condition in JsonSerializer.Deserialize<List<FeatureConditions>>(conditionsJson, options)!)
                {
                    // Dictionary.Add throws on a repeated ForFeature within one file, and that
                    // error is wrapped below like any parse error.
                    result.Add(condition.ForFeature, condition);
                }
            }
            catch (Exception ex)
            {
                // The message embeds the whole JSON text, which can make the log entry long.
                throw new
                    SerializationException($"Could not deserialize condition json (Value:{conditionsJson})", ex);
            }

            return result;
        }

        private void ValidateConditions(Dictionary<Guid, FeatureConditions> data)
        {
            if (!data.Any())
            {
                return;
            }

            foreach (KeyValuePair<Guid, FeatureConditions> entry in data)
            {
                if (entry.Value == null)
                {
                    throw new FeatureServiceException("The given conditions has no value");
                }

                // For example, priorities 1, 2 and 2 give 2 distinct values against 3 entries, so
                // the entry is rejected.
                if (entry.Value.FeatureModeConditions.Select(x => x.Priority).Distinct().Count() != entry.Value.FeatureModeConditions.Count)
                {
                    throw new FeatureServiceException("The given conditions contain entries with duplicated priorities, which is ambiguous.");
                }
            }
        }

        #endregion

        #region Public methods

        public FeatureConditions GetKeyValue(Guid featureId)
        {
            lock (_lockObject)
            {
                // If LoadConditions throws, _data stays null, so the next call tries the load
                // again.
                _data ??= LoadConditions();
            }

            return _data.GetKeyValue(featureId);
        }

        /// <summary>
        /// Drops the loaded conditions, so that the next request reads the files again.
        /// </summary>
        public Task RefreshAsync()
        {
            // The next GetKeyValue call reloads everything. The method does its work synchronously
            // and returns an already completed task.
            lock (_lockObject)
            {
                _data = null;
            }

            return Task.CompletedTask;
        }

        #endregion
    }
}
