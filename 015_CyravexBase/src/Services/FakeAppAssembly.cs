/*
 * Holds process-wide overrides that AppAssemblyService returns instead of the real assembly and
 * process values when they are set.
 */
using System;

namespace Cyravex.Base.Services;

public static class FakeAppAssembly
{
    public static string? Title { get; set; }

    public static string? Location { get; set; }

    public static string? Directory { get; set; }

    public static string? Version { get; set; }

    public static Version? EntryAssemblyVersion { get; set; }
}
