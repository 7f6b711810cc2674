/*
 * Runs two host services against mocks. StatusCalculationService takes a rule's pending mark for a
 * device and then that rule's error result. It formats the result's text in the current culture
 * and reports both steps to the status processor and to its listeners. PlcConfiguration reads a
 * device's controller, CNC software and RAM values as consequences. TooHot is a minimal error
 * result whose name text takes the device name as its only parameter.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Locale;
using Cyravex.Plugin;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// Host services that the shell (267 BootstrapperBase) registers for the plug-ins: the status calculation service and
/// the PLC configuration (016). (The solution graph's app component, 041, takes the WPF dialog service in its
/// constructor, so it cannot be created where PresentationFramework does not load.)
/// </summary>
public class SolutionGraphServicesJobTests
{
    /// <summary>
    /// An error result with fixed text ids; the name passed in is the single format parameter that
    /// fills the localised name text.
    /// </summary>
    private sealed class TooHot : CalculationResult
    {
        public TooHot(string name) => NameFormatStringParameters = [name];
        public override string DescriptionTextId => "Motor.TooHot.Description";
        public override object[] NameFormatStringParameters { get; }
        public override string NameTextId => "Motor.TooHot";
        public override CalculationResultType ResultType => CalculationResultType.Error;
    }

    [Fact]
    public void ARulesPendingThenFinalResultBecomesTheDevicesStatusAndTellsTheListeners()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var device = graph.CreateDevice(graph.GetProjects(graph.GetSolution()).First(), "Motor-1", "Motor");
        var accessor = new Mock<IReadOnlyDevice>();
        accessor.Setup(a => a.Id).Returns(device.Id);
        var accessors = new Mock<IPluginGraphAccessorFactory>();
        // The accessor factory maps the graph's device to a read-only accessor with the same id;
        // the service is expected to hand that accessor back as the message source.
        accessors.Setup(f => f.CreateAccessor(device)).Returns(accessor.Object);
        var texts = new Mock<ILocaleTextService>();
        // In any culture and filter mode the name text is a format string; with Motor-1 as its
        // parameter it gives "Motor-1 is too hot".
        texts.Setup(t => t.GetText("Motor.TooHot", It.IsAny<CultureInfo>(), It.IsAny<EditionsFilterMode>())).Returns("{0} is too hot");
        var locale = new Mock<ILocaleAppComponent>();
        locale.Setup(l => l.CurrentCulture).Returns(CultureInfo.InvariantCulture);
        var processor = new Mock<IStatusProcessor>();
        var listener = new Mock<IStatusUpdateListener>();
        var service = new StatusCalculationService(processor.Object, graph, accessors.Object, texts.Object, locale.Object, null);
        // The listener is registered before either step, so both the pending update and the final
        // update reach it, which gives the two calls verified at the end.
        service.RegisterListener(listener.Object);
        var ruleId = Guid.NewGuid();

        service.SetPending(device.Id, ruleId);
        // The status is read between the two steps, while the rule is still pending.
        var pending = service.GetStatus(accessor.Object);
        service.UpdateResult(device.Id, ruleId, new TooHot("Motor-1"));

        Assert.Equal(CalculationResultType.Pending, pending);
        var message = Assert.Single(service.GetMessages(device.Id));
        Assert.Equal("Motor-1 is too hot", message.Message);
        Assert.Same(accessor.Object, message.Source);
        Assert.Equal(CalculationResultType.Error, service.GetStatus(accessor.Object));
        // The pending mark goes to the processor with a null second argument and the rule id as a
        // string.
        processor.Verify(p => p.SendPendingViolation(device.Id, null, ruleId.ToString()));
        // The final result goes out as one update that names the device and the rule.
        processor.Verify(p => p.SendCalculationResultsInternal(It.Is<IEnumerable<StatusCalculationResultUpdate>>(updates =>
            updates.Single().ObjectId == device.Id && updates.Single().CalculationId == ruleId)));
        // One notification for the pending step and one for the result.
        listener.Verify(l => l.OnStatusChanged(), Times.Exactly(2));
    }

    [Fact]
    public void TheDriveSizingReadsTheControllersCpuAndCncSoftware()
    {
        // Only this number is paired with Cpu for the fake product service, so of the device's two
        // articles it is the one expected as ControllerMlfb.
        var cpu = Article("6FC5 312-0AA00-0AA0");
        var cncSoftware = new Mock<IReadOnlyArticleContainer>();
        cncSoftware.Setup(c => c.ContainerType).Returns("CncSoftware");
        // Of the device's two containers, only this one has the CncSoftware type, and its single
        // article is the expected CncSoftware value.
        cncSoftware.Setup(c => c.GetArticles()).Returns([Article("6FC5 800-0AS00-0YB0")]);
        var device = new Mock<IReadOnlyDevice>();
        device.Setup(d => d.GetArticles()).Returns([Article("6FC5 303-0AF22-0AA0"), cpu]);
        device.Setup(d => d.GetContainers()).Returns([new Mock<IReadOnlyArticleContainer>().Object, cncSoftware.Object]);
        // CncRam is stored as the text "12" and is expected back as the int 12.
        device.Setup(d => d.GetProperty("CncRam")).Returns("12");
        var configuration = new PlcConfiguration(RuleEngineServiceTests.Fake<IProductService>.Create(("6FC5 312-0AA00-0AA0", "Cpu")));

        Assert.Equal("6FC5 312-0AA00-0AA0", configuration.GetConsequence<string>(device.Object, "ControllerMlfb"));
        Assert.Equal("6FC5 800-0AS00-0YB0", configuration.GetConsequence<string>(device.Object, "CncSoftware"));
        Assert.Equal(12, configuration.GetConsequence<int>(device.Object, "CncRam"));
        // PlcRam is not set up, so the loose mock returns null for it and the consequence is null.
        Assert.Null(configuration.GetConsequence<string>(device.Object, "PlcRam"));
    }

    /// <summary>
    /// A mocked article that answers only its Mlfb.
    /// </summary>
    private static IReadOnlyArticle Article(string mlfb)
    {
        var article = new Mock<IReadOnlyArticle>();
        article.Setup(a => a.Mlfb).Returns(mlfb);
        return article.Object;
    }
}
