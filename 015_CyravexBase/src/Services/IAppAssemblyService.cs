/*
 * Exposes the application assembly's title, location, directory and version, and the entry
 * assembly's version.
 */
namespace Cyravex.Base.Services;

public interface IAppAssemblyService
{
    string GetEntryAssemblyVersion();
    string AssemblyTitle { get; }
    string AssemblyLocation { get; }
    string AssemblyDirectory { get; }
    string AssemblyVersion { get; }
}
