/*
 * Reports where the running application lives and what it is called and versioned. Each member
 * first checks the static overrides in FakeAppAssembly and falls back to the live process or entry
 * assembly only when the matching override is null, so setting an override replaces the real value
 * for every caller.
 */
using Cyravex.Reflection;
using System;
using System.Diagnostics;
using System.Reflection;

namespace Cyravex.Base.Services;

public class AppAssemblyService : IAppAssemblyService
{
    // Use AppDomain.CurrentDomain.BaseDirectory as the assembly
    // directory, even if no assemblies are loaded in it.
    public string AssemblyDirectory
    {
        get
        {
            var dir = FakeAppAssembly.Directory;
            return dir ?? AppDomain.CurrentDomain.BaseDirectory ?? string.Empty;
        }
    }

    public string AssemblyLocation
    {
        get
        {
            var location = FakeAppAssembly.Location;
            if (location != null) return location;
            // Without an override, the process main module file is preferred and the entry
            // assembly location is the last resort; the result is null if neither yields a path.
            var currentProcess = Process.GetCurrentProcess();
            var mainModule = currentProcess.MainModule;

            if (mainModule?.FileName != null)
            {
                return mainModule.FileName;
            }

            return GetEntryAssembly()?.Location;
        }
    }

    public string AssemblyTitle
    {
        get
        {
            var title = FakeAppAssembly.Title ?? GetEntryAssembly()?.GetAssemblyTitle();
            return title ?? string.Empty;
        }
    }

    public string AssemblyVersion
    {
        get
        {
            return FakeAppAssembly.Version ?? GetEntryAssembly().GetAssemblyVersion();
        }
    }

    public string GetEntryAssemblyVersion()
    {
        // An overriding Version is turned into text, so Version(1, 2, 3) gives "1.2.3"; the result
        // is never null, falling back to an empty string.
        var entryAssemblyVersion = FakeAppAssembly.EntryAssemblyVersion?.ToString();
        entryAssemblyVersion ??= GetEntryAssembly()?.GetAssemblyVersion();
        return entryAssemblyVersion ?? string.Empty;
    }

    private static Assembly GetEntryAssembly()
    {
        return AssemblyHelper.GetEntryAssembly();
    }
}
