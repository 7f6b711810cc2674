/*
 * Declares two parameterless lookups, each returning a path string.
 */
namespace Cyravex.Base.Services
{
    public interface IFileLocator
    {
        string FindTstLauncherPath();
        string FindTstExecutable();
    }
}
