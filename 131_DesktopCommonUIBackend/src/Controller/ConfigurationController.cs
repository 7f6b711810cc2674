/*
 * Stores and reads expander open/closed states by key, passing each call straight to the injected
 * device. No null check is made on the device.
 */
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Common.UI.Backend.Controller;

public class ConfigurationController : IConfigurationController
{
    private readonly IExpanderStateStoreDevice _device;

    public ConfigurationController(IExpanderStateStoreDevice device)
    {
        _device = device;
    }

    public void SaveExpanderState(string key, bool isExpanded)
    {
        _device.StoreExpanderState(key, isExpanded);
    }

    public bool GetExpanderState(string key)
    {
        return _device.GetExpanderState(key);
    }
}
