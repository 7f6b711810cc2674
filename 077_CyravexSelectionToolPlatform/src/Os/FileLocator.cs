// Finds the program's own executables (the restart after an edition change, the updater and the licence pages read them), written from its callers.
using System.Diagnostics;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.Os;

public class FileLocator : IFileLocator
{
    /// <summary>The launcher is the program's executable beside its assemblies (no separate launcher ships).</summary>
    public string FindTstLauncherPath() => FindTstExecutable();

    /// <summary>The executable of the running program.</summary>
    public string FindTstExecutable() => Environment.ProcessPath ?? Process.GetCurrentProcess().MainModule?.FileName;
}
