namespace Cyravex.Plugin;


/// <summary>
/// Provides an interface to probe a graph for devices that hold frequency converter modules (pluggable)
/// </summary>
public interface IFrequencyConverterModuleService
{
    /// <summary>
    /// Gets all devices, which contain a frequency converter module
    /// </summary>
    IEnumerable<IReadOnlyDevice> GetDevicesWithFrequencyConverterModules(IReadOnlyGraph graph);
    
    /// <summary>
    /// Gets all pluggable frequency converter modules of a device
    /// </summary>
    IEnumerable<IReadOnlyArticle> GetPluggedFrequencyConverterModules(IReadOnlyDevice device);

    /// <summary>
    /// Gets all devices that have free slots for a provided MLFB
    /// </summary>
    IEnumerable<IReadOnlyDevice> GetDevicesWithFreeSlotsForMlfb(IReadOnlyGraph graph, string mlfbToSearch);
}
