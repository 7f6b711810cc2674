/*
 * Fills in missing help links and tooltip text on a configuration's options, using help data that
 * a database adapter loads. TryGetHelpForOptions picks the option ids that still lack help and
 * fetches help for them. GetConfigurationWithAdditionalHelp then rebuilds the configuration
 * collection by collection and option by option, merging that help in. Help already present on an
 * option or value always wins over database help. An adapter failure is logged and gives null help
 * data, which leaves the configuration unchanged.
 */
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.Infrastructure.Commons.Help;

public class ConfigHelpDataFactory : IConfigHelpDataFactory
{
    private readonly IDBAdapterForConfigurationEngineHelp _dBAdapterForConfigurationEngineHelp;
    private readonly ISizerLogger? _logger;

    public ConfigHelpDataFactory(IDBAdapterForConfigurationEngineHelp dbAdapterForConfigurationEngineHelp,
        ISizerLogging sizerLogging)
    {
        _dBAdapterForConfigurationEngineHelp = dbAdapterForConfigurationEngineHelp;
        _logger = sizerLogging.GetLogger(nameof(ConfigHelpDataFactory));
    }

    /// <summary>
    /// Returns the adapter's result, or null after logging if the adapter throws, so callers see a
    /// failed lookup as null.
    /// </summary>
    private IEnumerable<ConfigurationEngineHelpData>? GetHelpText(IList<string> optionId)
    {
        try
        {
            return _dBAdapterForConfigurationEngineHelp.GetHelpDataForConfiguration(optionId);
        }
        catch (Exception exception)
        {
            _logger?.Error(exception, nameof(GetHelpText));
        }
        return null;
    }

    private IList<string> GetOptionIdWithoutHelpUriList(IReadOnlyList<IOptionCollection> optionCollections)
    {
        // An option is picked when it has no help page URI and none of its values has both an
        // image and a text help URI; a value with only one of them does not exclude the option.
        // Distinct removes ids repeated across collections.
        return optionCollections.SelectMany(x => x.OptionList.Where(y => y.HelpPageUri == null && !y.OptionValueList.Any(z => z.ImageHelpUri != null && z.TextHelpUri != null)).Select(y => y.OptionId)).Distinct().ToList();
    }

    /// <summary>
    /// Returns true once the id list is built, even when the adapter failed and the help data is
    /// null. Returns false with null help only when gathering the ids throws.
    /// </summary>
    public bool TryGetHelpForOptions(IReadOnlyList<IOptionCollection> optionCollections, out IEnumerable<ConfigurationEngineHelpData>? helpDataForOptions)
    {
        try
        {
            var listWithoutHelp = GetOptionIdWithoutHelpUriList(optionCollections);
            helpDataForOptions = GetHelpText(listWithoutHelp);
            return true;
        }
        catch (Exception exception)
        {
            _logger?.Error(exception, nameof(GetHelpText));
        }
        helpDataForOptions = null;
        return false;
    }

    public IConfiguration GetConfigurationWithAdditionalHelp(IConfiguration configuration,
        IEnumerable<ConfigurationEngineHelpData>? helpDataForOptions)
    {
        if (helpDataForOptions == null)
        {
            return configuration;
        }
        // Builds new configuration and collection objects rather than changing the input;
        // consequence, order numbers and result status are carried over as they are.
        return new Configuration(configuration.OptionCollectionList.Select(x => AddHelpToOptionCollection(x, helpDataForOptions)).ToList(), 
            configuration.ConfigConsequence,
            configuration.OrderNumbers, configuration.ResultStatus);
    }

    private IOptionCollection AddHelpToOptionCollection(IOptionCollection optionCollection, IEnumerable<ConfigurationEngineHelpData> helpData)
    {
        return new OptionCollection(optionCollection.CollectionName, optionCollection.OptionList.Select(x => AddHelpToOption(x,helpData)).ToList(), optionCollection.ConnectedOrderNumber);
    }

    private IOption AddHelpToOption(IOption option, IEnumerable<ConfigurationEngineHelpData> helpData)
    {
        // Only the first help entry with a matching OptionId is used. With no match, the original
        // option instance is returned unchanged.
        var optionHelp = helpData.FirstOrDefault(x => x.OptionId == option.OptionId);
        if(optionHelp == null)
        {
            return option;
        }
        // The selected value goes through the same merge as the value list, and an existing help
        // page URI is kept.
        return new Option(option.OptionId, option.GroupName, option.OptionName,
            option.OptionValueList.Select(x => AddHelpToOptionValue(x, optionHelp)).ToList(),
            AddHelpToOptionValue(option.Selected, optionHelp), option.RenderType,
            option.HelpPageUri ?? CreateUri(optionHelp.HelpPageUri), option.Visible, option.ReadOnly);
    }

    private IOptionValue AddHelpToOptionValue(IOptionValue optionValue, ConfigurationEngineHelpData optionHelp)
    {
        // A value that already has any one of the three help fields is returned untouched, so
        // missing fields are never filled on a partly helped value.
        if (optionValue.ImageHelpUri != null || optionValue.TextHelpUri != null || optionValue.TooltipHelpText != null)
        {
            return optionValue;
        }

        // Defaults to no URIs plus the option-level tooltip. A per-value entry replaces all three,
        // tooltip included: with option tooltip "A" and entry (image "x", null, null), the value
        // gets image "x" and no tooltip.
        var optionValueHelp = (ImageHelpUri: (string?)null, TextHelpUri: (string?)null, TooltipHelpText: optionHelp.TooltipHelpTextForOption);
        if (optionHelp.OptionValues?.ContainsKey(optionValue.Id) ?? false)
        {
            optionValueHelp = optionHelp.OptionValues[optionValue.Id];
        }

        return new OptionValue(
            optionValue.Id, 
            optionValue.Value, 
            optionValue.Visible, 
            optionValue.Changeable, 
            optionValue.SecondaryOrderNumberData, 
            optionValue.ImageHelpUri ?? CreateUri(optionValueHelp.ImageHelpUri), 
            optionValue.TextHelpUri ?? CreateUri(optionValueHelp.TextHelpUri), 
            optionValue.TooltipHelpText ?? optionValueHelp.TooltipHelpText);
    }

    private Uri? CreateUri(string? uriString)
    {
        if (uriString == null)
        {
            return null;
        }
        // A string TryCreate rejects leaves newUri null, so a malformed URI becomes null instead
        // of an exception.
        Uri.TryCreate(uriString, UriKind.RelativeOrAbsolute, out var newUri);
        return newUri;
    }
}
