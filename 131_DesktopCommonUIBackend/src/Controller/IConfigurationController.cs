namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Remembers per key whether an expander of a configuration view is open.
/// </summary>
public interface IConfigurationController
{
    void SaveExpanderState(string key, bool isExpanded);

    bool GetExpanderState(string key);
}
