using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Rule;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The auto-save: on a rule check without errors it writes the open solution to its own file under AutoSave (through the
/// shell's file persistence), and the restore check of another session finds that file.
/// </summary>
[Collection("ServiceLocator")]
public sealed class AutoSaveServiceTests : IDisposable
{
    private readonly string _appData = Directory.CreateTempSubdirectory("autosave").FullName;

    public void Dispose() => Directory.Delete(_appData, true);

    private (AutoSaveService Service, Mock<IViolationReceiver> Violations) CreateService(ISolutionGraph graph)
    {
        var violations = new Mock<IViolationReceiver>();
        var appData = Mock.Of<IAppDataPathHelper>(helper => helper.AppDataPath == _appData);
        var service = new AutoSaveService(violations.Object, Mock.Of<IMessenger>(), graph, new FilePersistenceProvider(), appData);
        return (service, violations);
    }

    private static ISolutionGraph GraphWithProject(string projectName)
    {
        var graph = new SolutionGraph();
        graph.CreateProject(graph.CreateSolution("Solution"), projectName);
        return graph;
    }

    /// <summary>The program's file-save context writes the solution graph as XML into the stream it gets.</summary>
    private static void InstallFileSaveContext()
    {
        var context = new Mock<ICommandContext>();
        context.Setup(c => c.OnFileSaveExecute(It.IsAny<Stream>(), It.IsAny<ISolutionGraph>()))
            .Callback<Stream, ISolutionGraph>((stream, graph) => GraphXmlSerializer.Serialize(graph, stream));
        Locator.Install(new Dictionary<Type, object> { [typeof(ICommandContext)] = context.Object });
    }

    [Fact]
    public void ASolutionSavedOnARuleCheckIsFoundAgainByTheRestoreCheckOfAnotherSession()
    {
        InstallFileSaveContext();
        var (service, violations) = CreateService(GraphWithProject("Line 4"));
        service.Start();

        violations.Raise(v => v.RuleConstraintViolationsRaised += null, (IEnumerable<RuleConstraintViolation>)[]);

        // The saving session does not offer its own file; a later session does.
        Assert.Empty(service.GetAutoSaveDocuments());
        var found = Assert.Single(CreateService(new SolutionGraph()).Service.GetAutoSaveDocuments());
        var restored = (ISolutionGraph)GraphXmlSerializer.Deserialize(found, new SolutionGraphFactory());
        Assert.Contains(restored.GetIdentifiables<Project>(), project => project.Name == "Line 4");
    }

    [Fact]
    public void NothingIsSavedWhileStoppedOrWhenTheRuleCheckRaisedAnError()
    {
        InstallFileSaveContext();
        var (service, violations) = CreateService(GraphWithProject("P"));
        violations.Raise(v => v.RuleConstraintViolationsRaised += null, (IEnumerable<RuleConstraintViolation>)[]);

        service.Start();
        var error = new RuleConstraintViolation { RuleType = "Error" };
        violations.Raise(v => v.RuleConstraintViolationsRaised += null, (IEnumerable<RuleConstraintViolation>)[error]);

        Assert.Empty(CreateService(new SolutionGraph()).Service.GetAutoSaveDocuments());
    }
}
