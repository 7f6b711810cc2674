// Written from their callers (IBackendServiceContainer, 016 BackendServiceContainer resolves them from the host's
// container): services that the host offers a plug-in and that no plug-in in this tree calls yet.
namespace Cyravex.Plugin.Dos
{
    /// <summary>
    ///   The host's service for the plug-in's DOS interface (no member is called in this tree).
    /// </summary>
    [PublicAPI]
    public interface IDosService
    {
    }
}

namespace Cyravex.Plugin.MalwareScan
{
    /// <summary>
    ///   The host's malware scan of uploaded files (no member is called in this tree).
    /// </summary>
    [PublicAPI]
    public interface IMalwareScanService
    {
    }
}
