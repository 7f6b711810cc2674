using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.ChangeTracking;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Program.Solution;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Transaction;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// A plug-in command that only changes a device's property (as 272's and 275's Persistence save) on the shell's solution
/// graph, with the host services that 016's DesktopIocBridge registers for the plug-ins. The transactions run through
/// 041's SolutionGraphAppComponent, whose constructor names 024's WPF dialog service: it is created without it, with the
/// parts its transaction members use, as its constructor joins them.
/// </summary>
[Collection("ServiceLocator")]
public sealed class PluginCommandChangeTrackingJobTests
{
    [Fact]
    public void APropertyChangeCommitsWithItsDeviceRecordedOnANewAndAnOpenedSolution()
    {
        // As 267's container makes it; an 019 event handler registers it in the change tracking.
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("Plant"), "Line 4"), "Braumat", "Braumat");
        var changes = new ChangeTrackingService().Manager;
        changes.RegisterSubject(graph);
        var undo = new UndoRedoService(Mock.Of<IViolationReceiver>());
        var handler = new TransactionHandler(undo, changes, graph, null);
        var component = (SolutionGraphAppComponent)RuntimeHelpers.GetUninitializedObject(typeof(SolutionGraphAppComponent));
        Set(component, "_transactionHandler", handler);
        Set(component, "_rulesEngine", new Mock<IRulesEngine> { DefaultValue = DefaultValue.Mock }.Object);
        Set(component, "_violationReceiver", Mock.Of<IViolationReceiver>());
        Install(graph, component);

        foreach (var value in new[] { "saved", "saved again" })
        {
            new PluginDelegateCommand((accessor, json) => accessor.GetDevice(device.Id).SetProperty("BraumatSettings", (string)json)).Execute(value);

            Assert.Equal(TransactionState.Completed, changes.Transaction.State);
            Assert.Contains(changes.Transaction.RecordingStrategy.RecordedObjects, record => ReferenceEquals(record.First(), device));
            Assert.True(changes.HasSubjectChanged);
            Assert.True(undo.CanUndo);
            Assert.Equal(value, device.GetProperty("BraumatSettings"));

            // The file is opened as 041's AppComponent opens it: read, taken into the shell's graph, undo starts afresh.
            var opened = new TiaFileSerializerFactory().Construct();
            opened.Deserialize(new TiaFileSerializerFactory().Construct(graph).Serialize());
            graph.Update(opened.SolutionGraph);
            handler.Clear();
            device = graph.GetIdentifiable<Device>(device.Id);
        }
    }

    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);

    /// <summary>The plug-in services as 016's DesktopIocBridge registers them, in the service locator.</summary>
    private static void Install(ISolutionGraph graph, ISolutionGraphAppComponent component)
    {
        var host = typeof(PluginGraphTransactionAccessor).Assembly;
        var plugin = typeof(PluginCommand).Assembly;
        var texts = Mock.Of<IPluginRepository>(repository => repository.GetText(It.IsAny<string>(), It.IsAny<CultureInfo>()) == "Change");
        var services = new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = graph,
            [typeof(ISolutionGraphAppComponent)] = component,
            [typeof(ITextProvider<string>)] = Mock.Of<ITextProvider<string>>(),
            [plugin.GetType("Cyravex.Plugin.IGraphTransactionAccessor")!] = new PluginGraphTransactionAccessor(),
            [plugin.GetType("Cyravex.Plugin.IGraphAccessorServices")!] = new PrismGraphAccessorServices(null, graph, null, null, null, null),
            [plugin.GetType("Cyravex.Plugin.IGraphAccessorFactory")!] = Activator.CreateInstance(host.GetType("Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph.GraphAccessorFactory")!, true)!,
            [plugin.GetType("Cyravex.Plugin.IPluginTextProvider")!] = Activator.CreateInstance(host.GetType("Cyravex.Base.Prism.SelectionTool.Plugin.PluginTextProvider")!, texts)!,
        };
        ServiceLocator.SetLocatorProvider(() => new Locator(services));
    }
}
