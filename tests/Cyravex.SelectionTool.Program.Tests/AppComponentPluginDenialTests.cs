/*
 * Builds a real plug-in repository whose loader mock reports a single plug-in that refuses every
 * graph and no load exceptions. It saves a different solution to a temp file and then opens that
 * file over a graph that already holds another solution. The component is allocated without a
 * constructor and resolves everything from the locator dictionary, which here also carries the
 * real repository and a group repository mock. The plug-in records the source version it is asked
 * about. This lets the test check that the component consulted it with the version written into
 * the file before giving up.
 */
using System.Runtime.CompilerServices;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Prism.SelectionTool.Plugin.Storage;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Program.App;
using Cyravex.SelectionTool.Program.State.Business;
using Cyravex.ServiceLocation;
using Cyravex.Structures;
using Cyravex.Transaction;
using Moq;
using Xunit;
using FileInfo = Cyravex.IO.FileInfo;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// A project file that a loaded plug-in refuses (041 AppComponent asks 016's PluginRepository, as the library import
/// does) is not opened: the open ends as a cancelled open and the open solution stays. The component is created without
/// its constructors, which name 024's WPF IDialogService (see AppComponentJobTests).
/// </summary>
[Collection("ServiceLocator")]
public sealed class AppComponentPluginDenialTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("project").FullName;

    /// <summary>
    /// The recursive delete removes the saved project file after each test.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public void AProjectThatAPluginRefusesIsNotOpenedAndTheOpenEndsAsCancelled()
    {
        ISolutionGraph graph = new SolutionGraph();
        var app = (AppComponent)RuntimeHelpers.GetUninitializedObject(typeof(AppComponent));
        // The mocked change-tracking service returns a new real manager as its Manager.
        var changeTracking = Mock.Of<IChangeTrackingService>(service => service.Manager == new ChangeTrackingManager<TransactionContext, IEnumerable<object>>());
        // The using declaration disposes the storages when the test ends.
        using var pluginStorages = new PluginPersistentStorageContainer(changeTracking, app);
        var plugin = new RefusingPlugin();
        // PluginInstances holds only the refusing plug-in and Exceptions is empty, so the
        // repository sees one loaded plug-in with no load errors.
        var plugins = new PluginRepository(Mock.Of<IPluginAssembliesLoader>(loader =>
            loader.PluginInstances == new TstPlugin[] { plugin } && loader.Exceptions == Array.Empty<PluginLoadException>()), Mock.Of<IPluginDataLoader>());
        var messenger = new Mock<IMessenger>();
        var settings = new Mock<IAppSettings>();
        var services = new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = graph,
            [typeof(ITiaFileSerializerFactory)] = new TiaFileSerializerFactory(),
            [typeof(IPluginRepository)] = plugins,
            [typeof(IChangeTrackingService)] = changeTracking,
            [typeof(IMessenger)] = messenger.Object,
            [typeof(IAppSettings)] = settings.Object,
            [typeof(IPluginStructuredContextContainer)] = pluginStorages,
            [typeof(IProjectNavigationStructuredContextContainer)] = Mock.Of<IProjectNavigationStructuredContextContainer>(),
            [typeof(ISolutionGraphAppComponent)] = Mock.Of<ISolutionGraphAppComponent>(),
            [typeof(IStateMachineClientBusiness)] = new StateMachineClientBusiness(graph),
            [typeof(ITextAppComponent)] = Mock.Of<ITextAppComponent>(),
            [typeof(IProductService)] = Mock.Of<IProductService>(),
            [typeof(IEditionsService)] = Mock.Of<IEditionsService>(),
            [typeof(IIpcService)] = Mock.Of<IIpcService>(),
            [typeof(ILocaleAppComponent)] = Mock.Of<ILocaleAppComponent>(),
            [typeof(ISolutionGraphRepairService)] = Mock.Of<ISolutionGraphRepairService>(),
            [typeof(IGroupService)] = Mock.Of<IGroupService>(),
            [typeof(IDeviceFactoryService)] = Mock.Of<IDeviceFactoryService>(),
            [typeof(IExtensibleGroupRepository)] = Mock.Of<IExtensibleGroupRepository>(),
        };
        ServiceLocator.SetLocatorProvider(() => new Locator(services));
        // A separate graph holds the solution to save, so the file's content differs from the open
        // solution named Plant.
        ISolutionGraph old = new SolutionGraph();
        old.CreateProject(old.CreateSolution("Old plant"), "Line 1");
        var file = Path.Combine(_folder, "Old plant.tia");
        var saved = new TiaFileSerializerFactory().Construct(old);
        // saved is kept so that its Version string can later be compared with what the plug-in was
        // asked.
        saved.Serialize().Save(file);
        // This solution is already open in the component's graph, and the refused open must leave
        // it in place.
        graph.CreateProject(graph.CreateSolution("Plant"), "Line 4");

        // The open reports invalid because CanGraphBeLoaded returns false.
        Assert.False(app.OnFileOpenExecute(file, true, true, true).IsValid);

        // The version the serializer wrote, parsed as a Version, is what reached the plug-in as
        // the source version.
        Assert.Equal(Version.Parse(saved.Version), plugin.AskedFor);
        Assert.Equal("Plant", graph.GetSolution().Name);
        Assert.Empty(app.FileProperties.ActivTiaFilePath);
        // Exactly one cancelled message and no open message are published, so the refusal ends as
        // a cancelled open.
        messenger.Verify(m => m.Publish(It.IsAny<FileOpenCancelledTechMessage>()), Times.Once);
        messenger.Verify(m => m.Publish(It.IsAny<FileOpenTechMessage>()), Times.Never);
        settings.Verify(s => s.AddRecentProject(It.IsAny<FileInfo>()), Times.Never);
    }

    /// <summary>A plug-in that refuses every project (as 190's refuses a mixed-version drive project).</summary>
    private sealed class RefusingPlugin : TstPlugin
    {
        public override Guid Id { get; } = new("04100000-0000-4000-8000-000000000044");

        /// <summary>
        /// Null until the repository asks. The private setter means only CanGraphBeLoaded writes
        /// it.
        /// </summary>
        public Version AskedFor { get; private set; }

        /// <summary>
        /// Records the source version and refuses whatever graph and application version are passed
        /// in.
        /// </summary>
        public override bool CanGraphBeLoaded(IReadOnlyGraph graph, Version sourceVersion, Version appVersion)
        {
            AskedFor = sourceVersion;
            return false;
        }
    }
}
