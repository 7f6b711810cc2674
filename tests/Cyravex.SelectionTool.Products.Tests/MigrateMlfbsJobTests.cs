using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.IO.Excel;
using Cyravex.Reflection;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.Talnedor.Product.MigrateMlfbsWizard.Helper;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The article-number migration wizard: a list of order numbers read from a file gets the successors that the program's
/// migration table (data/Other/Migration.xml, written by the test) names, and is written back. The spreadsheet file
/// itself is the Excel component's business and is replaced by a mock. The model's constructor names 024's IDialogService,
/// whose message-box signatures need PresentationFramework, which this host lacks: the test sets the constructor's two
/// fields itself.
/// </summary>
public class MigrateMlfbsJobTests : IDisposable
{
    private const string MigrationXml = """
        <migration>
          <migrationMapping migrationSource="S7300" migrationTarget="S71500">
            <context Name="6ES7315-2AH14-0AB0" MigrationInformation="Migration.S7300.Cpu315" MigrationInformationType="Info">
              <alternative><mlfb>6ES7515-2AM02-0AB0</mlfb></alternative>
            </context>
          </migrationMapping>
        </migration>
        """;

    private readonly string _file = Path.Combine(AssemblyHelper.GetEntryAssemblyFolder(), "data", MigrationXmlService.MigrationXmlFilePath);

    public MigrateMlfbsJobTests()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(_file)!);
        File.WriteAllText(_file, MigrationXml);
    }

    public void Dispose() => File.Delete(_file);

    [Fact]
    public async Task TheWizardProposesSuccessorsAndWritesThemToANewFile()
    {
        var sheet = new DataTable();
        sheet.Columns.Add("A");
        sheet.Rows.Add("6ES7315-2AH14-0AB0");
        sheet.Rows.Add(" ");
        sheet.Rows.Add("6ES7318-3EL01-0AB0");
        var excel = new Mock<IExcelFile>();
        excel.Setup(file => file.ReadFile(It.IsAny<ReadExcelSettings>())).Returns(new ExcelResult(null, sheet));
        WriteExcelSettings written = null;
        excel.Setup(file => file.WriteMigratedDataToFile(It.IsAny<WriteExcelSettings>(), It.IsAny<Action<bool>>()))
             .Callback<WriteExcelSettings, Action<bool>>((settings, callback) => { written = settings; callback(true); });
        var model = (MigrateMlfbsWizardModel)RuntimeHelpers.GetUninitializedObject(typeof(MigrateMlfbsWizardModel));
        Set(model, "_excelFile", excel.Object);
        Set(model, "_migrationService", new MigrationXmlService());
        Set(model, "<SourceMlfbs>k__BackingField", new List<string>());
        model.ResultAsNewFile = true;

        model.ReadSourceFile("plant.csv");
        var done = new TaskCompletionSource<IList<KeyValuePair<string, MigrationTargetInfo>>>();
        model.Migrate(done.SetResult);
        await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        model.WriteResult("migrated.csv", _ => { });

        Assert.Equal(["6ES7315-2AH14-0AB0", "6ES7318-3EL01-0AB0"], model.SourceMlfbs);
        var rows = written!.DataToWrite.Tables[0].Rows;
        Assert.Equal("6ES7515-2AM02-0AB0", rows[0][MigrateMlfbsWizardModel.SuccessorColumn]);
        Assert.Equal("Migration.S7300.Cpu315", rows[0][MigrateMlfbsWizardModel.InformationColumn]);
        Assert.Equal(string.Empty, rows[1][MigrateMlfbsWizardModel.SuccessorColumn]);
        Assert.Equal(("migrated.csv", FileType.Csv, true), (written.TargetPath, written.TargetType, written.AsNewExcel));
    }

    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);
}
