using System.Text.Json.Nodes;
using Xunit;

namespace Cyravex.SelectionTool.Shell.Tests;

/// <summary>
/// The shell's host runtimeconfig decides for the process whether 047 SerializationHelper's BinaryFormatter may run
/// (undo records of list properties, 077's industry configuration): the built shell (267) allows it.
/// </summary>
public sealed class ShellRuntimeConfigTests
{
    [Fact]
    public void TheBuiltShellAllowsTheBinaryFormatter()
    {
        // This assembly lies in tests/<project>/bin/<configuration>/<framework>/; the shell is built beside it in the same
        // configuration and framework.
        var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var repository = output;
        while (!Directory.Exists(Path.Combine(repository.FullName, "267_CyravexSelectionToolMainUIModule")))
        {
            repository = repository.Parent ?? throw new DirectoryNotFoundException("267_CyravexSelectionToolMainUIModule");
        }

        var file = Path.Combine(repository.FullName, "267_CyravexSelectionToolMainUIModule", "bin", output.Parent!.Name, output.Name,
            "Cyravex.SelectionTool.MainUIModule.runtimeconfig.json");
        var properties = JsonNode.Parse(File.ReadAllText(file))!["runtimeOptions"]?["configProperties"];

        Assert.True(properties?["System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization"]?.GetValue<bool>());
    }
}
