/*
 * Stores feature conditions keyed by feature id, read from a configured JSON file under the
 * program folder plus every features.json found in plug-in directories. The merged dictionary is
 * loaded lazily on first read and kept in _data, shared by all readers; RefreshAsync reloads it
 * under the same lock. UpdateFeatureConditions writes a new list to the main file only and leaves
 * _data as it was, so readers see the change after a refresh.
 */
using System.IO;
using System.Text.Json;
using Cyravex.Annotations;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Services;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;
using Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.Services.FeatureServiceJson;

public class FeaturesModesFromJson : IFeatureConditionsStorage
{
    private readonly IConfiguration _configuration;
    private readonly IAppAssemblyService _appAssemblyService;

    /// <summary>
    /// Null until the first read or refresh; replaced whole, never edited in place.
    /// </summary>
    private Dictionary<Guid, FeatureConditions>? _data;
    private readonly object _lockObject = new();

    public FeaturesModesFromJson(IConfiguration configuration, IAppAssemblyService appAssemblyService)
    {
        _configuration = configuration;
        _appAssemblyService = appAssemblyService;
    }

    /// <summary>
    /// Any failure while reading, parsing or validating is wrapped in a FeatureServiceException
    /// naming the main file, logged and rethrown; the missing-setting and missing-file checks throw
    /// before that.
    /// </summary>
    private Dictionary<Guid, FeatureConditions> LoadConditions()
    {
        var fileName = _configuration.FeatureConditionsFile;
        
        GLog.Warning(this, $"FEATURESERVICE => config-path: {fileName}");
        if (string.IsNullOrEmpty(fileName))
        {
            throw new FeatureServiceException("No feature conditions file path set.");
        }

        // A relative setting is read under the program's folder, where the plug-ins' files are found too.
        fileName = Path.Combine(_appAssemblyService.AssemblyDirectory, fileName);

        if (!System.IO.File.Exists(fileName))
        {
            throw new FileNotFoundException("Feature conditions file features.json does not exist.", fileName);
        }

        var data = new Dictionary<Guid, FeatureConditions>();
        try
        {
            // The main file is read first, then the plug-in files in enumeration order, all merged
            // into one dictionary.
            data.AddRange(LoadConditions(System.IO.File.ReadAllText(fileName)));

            var pluginConditionsFilePaths = GetPluginConditionsFilePaths();
            foreach (var pluginConditionsFilePath in pluginConditionsFilePaths)
            {
                data.AddRange(LoadConditions(System.IO.File.ReadAllText(pluginConditionsFilePath)));
            }
            
            ValidateConditions(data);
        }
        catch (Exception e)
        {
            var exception = new FeatureServiceException($"Could not load conditions (File:{fileName})", e);
            GLog.Error(this, exception);
            throw exception;
        }

        return data;
    }

    /// <summary>
    /// Files are searched recursively in each plug-in directory; an exception raised while the
    /// query is built leaves the plug-in files out.
    /// </summary>
    private IEnumerable<string> GetPluginConditionsFilePaths()
    {
        try
        {
            return PluginPaths
                .GetAllPluginDirectories(_appAssemblyService, _configuration)
                .SelectMany(d => Directory.EnumerateFiles(path: d, searchPattern: "features.json", searchOption: SearchOption.AllDirectories));
        }
        catch (Exception)
        {
            return Enumerable.Empty<string>();
        }
    }

    /// <summary>
    /// Within one JSON text a feature id given twice makes Dictionary.Add throw, which surfaces as
    /// the wrapping SerializationException carrying the whole JSON.
    /// </summary>
    private Dictionary<Guid, FeatureConditions> LoadConditions([NotNull] string conditionsJson)
    {
        var data = new Dictionary<Guid, FeatureConditions>();
        try
        {
            var options = new JsonSerializerOptions { Converters = { new ListOfFeatureConditionsConverter() } };
            var featureConditions = JsonSerializer.Deserialize<List<FeatureConditions>>(json: conditionsJson, options: options);
            foreach (var fc in featureConditions)
            {
                data.Add(fc.ForFeature, fc);
            }
        }
        catch (Exception e)
        {
            throw new System.Runtime.Serialization.SerializationException($"Could not deserialize condition json (Value:{conditionsJson})", e);
        }

        return data;
    }


    /// <summary>
    /// An empty dictionary passes; any entry with a null value fails the whole load.
    /// </summary>
    private void ValidateConditions(Dictionary<Guid, FeatureConditions> data)
    {
        if (!data.Any())
        {
            return;
        }

        foreach (var condition in data)
        {
            if (condition.Value == null)
            {
                throw new FeatureServiceException("The given conditions has no value");
            }
        }
    }

    /// <summary>
    /// The first call loads under the lock, so concurrent first callers load once; a failed load
    /// propagates and leaves _data null, so the next call tries again.
    /// </summary>
    public FeatureConditions? GetKeyValue(Guid featureId)
    {
        lock (_lockObject)
        {
            if (_data == null)
            {
                _data = LoadConditions();
            }
        }

        return _data.GetKeyValue(featureId);
    }

    /// <summary>
    /// Checks _data before and after taking the lock, so once loaded the data is returned without
    /// locking.
    /// </summary>
    public IEnumerable<FeatureConditions> GetAllConditions()
    {
        if (_data == null)
            lock (_lockObject)
                if (_data == null)
                {
                    _data = LoadConditions();
                }

        return _data?.Values ?? Enumerable.Empty<FeatureConditions>();
    }

    /// <summary>
    /// Loading runs synchronously under the lock; if it throws, _data keeps its previous contents.
    /// </summary>
    public Task RefreshAsync()
    {
        lock (_lockObject)
        {
            _data = LoadConditions();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// An empty list returns before the path is checked, so nothing is written.
    /// </summary>
    public void UpdateFeatureConditions(List<FeatureConditions> featureConditions)
    {
        var fileName = _configuration.FeatureConditionsFile;

        GLog.Debug(this, $"FEATURESERVICE => config-path: {fileName}");
        
        if (featureConditions.Count.Equals(0))
        {
            return;
        }

        if (string.IsNullOrEmpty(fileName))
        {
            throw new FeatureServiceException("No feature conditions file path set.");
        }

        // A relative setting is read under the program's folder, where the plug-ins' files are found too.
        fileName = Path.Combine(_appAssemblyService.AssemblyDirectory, fileName);

        if (!System.IO.File.Exists(fileName))
        {
            throw new FileNotFoundException("Feature conditions file features.json does not exist.", fileName);
        }

        // The existing file is read only to log whether its serialized form differs from the new
        // list.
        var content = System.IO.File.ReadAllText(fileName);
        var localFeatureConditionsList = JsonSerializer.Deserialize<List<FeatureConditions>>(content, new JsonSerializerOptions { Converters = { new ListOfFeatureConditionsConverter() } });

        if (localFeatureConditionsList != null)
        {
            LogChanges(localFeatureConditionsList, featureConditions);
        }

        // The whole main file is overwritten with the new list; plug-in files are not touched.
        var jsonString = JsonSerializer.Serialize(featureConditions, new JsonSerializerOptions { Converters = { new ListOfFeatureConditionsConverter() } });
        System.IO.File.WriteAllText(fileName, jsonString);
    }

    private void LogChanges(List<FeatureConditions> localFeatureConditionsList, List<FeatureConditions> featureConditions)
    {
        // Both lists are serialized with the same options and compared as text, so a reordering
        // alone also counts as a change.
        var options = new JsonSerializerOptions { Converters = { new ListOfFeatureConditionsConverter() } };
        var localJsonString = JsonSerializer.Serialize(localFeatureConditionsList, options);
        var jsonString = JsonSerializer.Serialize(featureConditions, options);

        if (!string.Equals(localJsonString, jsonString))
        {
            GLog.Info(this, "Feature conditions file features.json has changed.");
        }
    }
}
