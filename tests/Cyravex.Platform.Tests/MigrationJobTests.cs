using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Reflection;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// Migration of order numbers to their successors, from the migration table under the program's data folder. (The
/// lookup between two named families throws WindowsBase's FileFormatException for a missing table, so it can't load here.)
/// </summary>
public class MigrationJobTests : IDisposable
{
    private const string MigrationXml = """
        <migration>
          <migrationMapping migrationSource="S7300" migrationTarget="S71500">
            <context Name="6ES7315-2AH14-0AB0" MigrationInformation="Migration.S7300.Cpu315" MigrationInformationType="Info">
              <alternative><mlfb>6ES7515-2AM02-0AB0</mlfb></alternative>
              <alternative><mlfb>6ES7516-3AN02-0AB0</mlfb><mlfb>6ES7954-8LE03-0AA0</mlfb></alternative>
            </context>
            <context Name="6ES7317-2EK14-0AB0" MigrationInformationType="Error">
              <alternative><mlfb>6ES7517-3AP00-0AB0</mlfb></alternative>
            </context>
          </migrationMapping>
        </migration>
        """;

    private readonly string _file;

    public MigrationJobTests()
    {
        _file = Path.Combine(AssemblyHelper.GetEntryAssemblyFolder(), "data", MigrationXmlService.MigrationXmlFilePath);
        Directory.CreateDirectory(Path.GetDirectoryName(_file)!);
        System.IO.File.WriteAllText(_file, MigrationXml);
    }

    public void Dispose() => System.IO.File.Delete(_file);

    [Fact]
    public async Task OrderNumbersAreMigratedToTheirSuccessors()
    {
        var service = new MigrationXmlService();
        var progress = new List<(int, int)>();
        service.ItemsMigratedChanged += (count, max) => progress.Add((count, max));
        var done = new TaskCompletionSource<IList<KeyValuePair<string, MigrationTargetInfo>>>();

        service.GetMappingsForMultibleMlfb(["6ES7315-2AH14-0AB0", "6ES7317-2EK14-0AB0", "6ES7318-3EL01-0AB0", "XYZ"], done.SetResult);
        var result = (await done.Task.WaitAsync(TimeSpan.FromSeconds(10))).ToDictionary(pair => pair.Key, pair => pair.Value);

        var cpu315 = result["6ES7315-2AH14-0AB0"];
        Assert.True(cpu315.MigrationTargetAvailable);
        Assert.True(cpu315.HasAlternatives);
        Assert.Equal(["6ES7515-2AM02-0AB0"], cpu315.MigrationTargetMlfbs.Mlfbs);
        Assert.Equal(["6ES7516-3AN02-0AB0", "6ES7954-8LE03-0AA0"], cpu315.MigrationAlternatives[1].Mlfbs);
        Assert.Equal("Migration.S7300.Cpu315", cpu315.MigrationInformation);
        // A context marked as an error, an order number without a context and an invalid one have no successor.
        Assert.Null(result["6ES7317-2EK14-0AB0"]);
        Assert.Null(result["6ES7318-3EL01-0AB0"]);
        Assert.Null(result["XYZ"]);
        Assert.Equal([(1, 4), (2, 4), (3, 4), (4, 4)], progress);
    }
}
