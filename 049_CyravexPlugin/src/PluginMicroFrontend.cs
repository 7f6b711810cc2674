// Written from its callers (PluginModule.PluginModuleId, PluginProgramModuleCloud, IPluginMicroFrontendInitializer):
// a web front end module that a cloud plug-in exposes (a remote and the module it exposes).
namespace Cyravex.Plugin;

[PublicAPI]
public class PluginMicroFrontend
{
    public PluginMicroFrontend(string remoteName, string exposedModule)
    {
        RemoteName = remoteName;
        ExposedModule = exposedModule;
    }

    /// <summary>The name of the remote that serves the front end.</summary>
    public string RemoteName { get; }

    /// <summary>The module of the remote that the host shows.</summary>
    public string ExposedModule { get; }
}
