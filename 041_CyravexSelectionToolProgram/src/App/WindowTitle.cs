/*
 * Builds a window title from an optional document name, an application name and the entry assembly
 * version, which is read once at construction.
 */
using System.Text;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Program.App;

public class WindowTitle
{
    public WindowTitle(IAppAssemblyService appAssemblyService)
    {
        ApplicationVersion = appAssemblyService.GetEntryAssemblyVersion();
    }

    public string ApplicationName { get; set; }

    public string ApplicationVersion { get; set; }

    public string DocumentName { get; set; }

    /// <summary>
    /// With DocumentName "Plant" and ApplicationName "Tool", the result is "Plant - Tool - "
    /// followed by the version. An empty DocumentName drops the first part entirely, giving "Tool -
    /// " followed by the version.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder();

        if (!string.IsNullOrEmpty(DocumentName))
        {
            builder.Append(DocumentName);
            builder.Append(" - ");
        }

        builder.Append(ApplicationName);
        builder.Append(" - ");
        builder.Append(ApplicationVersion);
        return builder.ToString();
    }
}
