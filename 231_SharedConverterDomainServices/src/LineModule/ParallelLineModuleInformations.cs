/*
 * Answers questions about a group of parallel line modules. The module count is fixed when the
 * object is built. The VSM10 count is read each time from the configuration consequences supplied
 * by the injected provider. Each secondary consequence is a string-keyed dictionary, and two
 * helpers read its endpoint-device name and device count. Missing or mistyped entries become null
 * or 0, so callers get 0 rather than an exception.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.LineModule;

public class ParallelLineModuleInformations(
    IConverterConfigConsequenceProvider converterConfigConsequenceProvider,
    int numberOfParallelConnections)
    : IParallelLineModuleInformations
{
#pragma warning disable S1450 // Make it local
    private readonly IConverterConfigConsequenceProvider _converterConfigConsequenceProvider
        = converterConfigConsequenceProvider;

    private readonly int _numberOfParallelConnections = numberOfParallelConnections;

    public int GetTotalLineModules()
    {
        return _numberOfParallelConnections;
    }

    /// <summary>
    /// Returns the device count of the first secondary consequence whose endpoint device parses to
    /// a VSM10 item type. Counts from later matches are not added.
    /// </summary>
    public int GetTotalVSM10Count()
    {
        var consequenceSet = _converterConfigConsequenceProvider
            .GetConfigurationConsequence(CancellationToken.None);

        if(consequenceSet is null)
        {
            return 0;
        }

        // iterate through all consequences to find the consequence of VSM10
        foreach(var consequence in consequenceSet!.SecondaryConsequenceDictionary.Values)
        {
            var endpointDevice = GetEndpointDevice(consequence);
            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so "3" parses
            // to whichever member has that value.
            if(!string.IsNullOrWhiteSpace(endpointDevice)
               && Enum.TryParse<ConfigItemType>(endpointDevice, out var enumValue)
               && enumValue.IsVSM10())
            {
                return GetNumberOfEndpointDevice(consequence);
            }
        }

        return 0;
    }

    private string? GetEndpointDevice(IDictionary<string, object> dictionary)
    {
        return dictionary.TryGetValue(ConfigurationConsequenceList.EndpointDevice, out var value)
            ? value as string
            : null;
    }

    private int GetNumberOfEndpointDevice(IDictionary<string, object> dictionary)
    {
        // The as-int pattern only unboxes a boxed int, so a count stored as long, double or string
        // yields 0.
        return dictionary.TryGetValue(ConfigurationConsequenceList.NumberOfEndpointDevice, out var value)
            ? value as int? ?? 0
            : 0;
    }
}
