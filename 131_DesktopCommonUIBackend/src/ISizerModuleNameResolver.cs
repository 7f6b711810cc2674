using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Common.UI.Backend;

/// <summary>
/// Gives the full module name (plugin module id) under which the host shows a configuration step,
/// for navigation (implemented by 190 SizerModuleNameResolver; null when no module serves the step).
/// </summary>
public interface ISizerModuleNameResolver
{
    string ResolveFullName(SizerModule module);

    /// <summary>Module name of the given step for the device (motor, converter, ...) of an axis.</summary>
    string ResolveFullAxisModuleName(string deviceId, SizerAxisModule module);
}
