/*
 * Tests the component's save-as, close, open, new and auto-save paths against a real solution
 * graph, change-tracking manager, plug-in storage and business state machine. Settings and
 * messenger mocks record the side effects. The component is allocated without running a
 * constructor, so every service it touches is resolved through the dictionary given to the locator
 * in the test constructor. xUnit creates a new instance per test, so all these shared fields start
 * fresh for each test. Dispose releases the plug-in storages before deleting the temp folder that
 * holds the saved files.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Storage;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.ComponentModel;
using Cyravex.IO;
using FileInfo = Cyravex.IO.FileInfo;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Program.App;
using Cyravex.SelectionTool.Program.State.Business;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ServiceLocation;
using Cyravex.Structures;
using Cyravex.Transaction;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The program's project file (041 AppComponent, which the shell registers as the command context): a solution saved
/// under a name is closed and opened again as the program's solution, with the plug-ins' structured contexts. The
/// component's constructors name 024's IDialogService, whose message-box signatures need PresentationFramework, which
/// this host lacks: the test creates it without them (no dialog or popup service, as on a path that needs none).
/// </summary>
[Collection("ServiceLocator")]
public sealed class AppComponentJobTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temp folder, which Dispose deletes.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("project").FullName;
    private readonly ISolutionGraph _graph = new SolutionGraph();
    /// <summary>
    /// A real manager, so HasSubjectChanged can be set and read back. The mocked change-tracking
    /// service returns this instance as its Manager.
    /// </summary>
    private readonly ChangeTrackingManager<TransactionContext, IEnumerable<object>> _changes = new();
    /// <summary>
    /// No constructor runs, so the component's fields hold their defaults and everything it needs
    /// comes from the locator.
    /// </summary>
    private readonly AppComponent _app = (AppComponent)RuntimeHelpers.GetUninitializedObject(typeof(AppComponent));
    private readonly PluginPersistentStorageContainer _pluginStorages;
    private readonly Mock<IAppSettings> _settings = new();
    private readonly Mock<IMessenger> _messenger = new();
    /// <summary>
    /// A real state machine over the same graph, so the tests can check which state an open or a
    /// new file leaves it in.
    /// </summary>
    private readonly StateMachineClientBusiness _business;

    public AppComponentJobTests()
    {
        _business = new StateMachineClientBusiness(_graph);
        var changeTracking = Mock.Of<IChangeTrackingService>(service => service.Manager == _changes);
        // The plug-ins' storage, which the shell joins to the component as its structured context service.
        _pluginStorages = new PluginPersistentStorageContainer(changeTracking, _app);
        // The graph, storage and state machine in this dictionary are the same objects as the
        // fields, so the component's effects show in the assertions.
        var services = new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = _graph,
            [typeof(ITiaFileSerializerFactory)] = new TiaFileSerializerFactory(),
            [typeof(IChangeTrackingService)] = changeTracking,
            [typeof(IMessenger)] = _messenger.Object,
            [typeof(IAppSettings)] = _settings.Object,
            [typeof(IPluginStructuredContextContainer)] = _pluginStorages,
            [typeof(IProjectNavigationStructuredContextContainer)] = Mock.Of<IProjectNavigationStructuredContextContainer>(),
            [typeof(ISolutionGraphAppComponent)] = Mock.Of<ISolutionGraphAppComponent>(),
            [typeof(IStateMachineClientBusiness)] = _business,
            [typeof(ITextAppComponent)] = Mock.Of<ITextAppComponent>(),
            [typeof(IProductService)] = Mock.Of<IProductService>(),
            [typeof(IEditionsService)] = Mock.Of<IEditionsService>(),
            [typeof(IIpcService)] = Mock.Of<IIpcService>(),
            [typeof(ILocaleAppComponent)] = Mock.Of<ILocaleAppComponent>(),
            [typeof(ISolutionGraphRepairService)] = Mock.Of<ISolutionGraphRepairService>(),
            [typeof(IGroupService)] = Mock.Of<IGroupService>(),
            [typeof(IPluginRepository)] = Mock.Of<IPluginRepository>(),
            [typeof(IDeviceFactoryService)] = Mock.Of<IDeviceFactoryService>(),
        };
        // The provider builds a new Locator on each call, but always over this same dictionary.
        ServiceLocator.SetLocatorProvider(() => new Locator(services));
    }

    public void Dispose()
    {
        // The storages are released before the folder holding the saved files is deleted.
        _pluginStorages.Dispose();
        Directory.Delete(_folder, true);
    }

    [Fact]
    public void ASolutionSavedUnderANameIsClosedAndOpenedAgainWithItsStructuredContexts()
    {
        var app = _app;
        var line = _graph.CreateProject(_graph.CreateSolution("Plant"), "Line 4");
        var navigation = Guid.NewGuid();
        // A plug-in value is stored under the project's id, so a round trip must carry it through
        // the file and restore it under the same id.
        _pluginStorages.GetStorage(navigation).SetValue(line.Id, "IsExpanded", false);
        // The solution is marked dirty so that the save can be seen to clear the flag.
        _changes.HasSubjectChanged = true;
        var file = Path.Combine(_folder, "Plant.tia");

        // Save-as returns true on success, and the given path becomes the active file.
        Assert.True(app.OnFileSaveAsExecute(file));

        Assert.Equal(file, app.FileProperties.ActivTiaFilePath);
        Assert.False(_changes.HasSubjectChanged);
        // The saved file enters the recent list as a local file, and the save message carries the
        // path with IsAutoSave false.
        _settings.Verify(settings => settings.AddRecentProject(It.Is<FileInfo>(recent => recent.Path == file && recent.Platform == FilePlatforms.Local)));
        _messenger.Verify(messenger => messenger.Publish(It.Is<FileSaveTechMessage>(message => message.File == file && !message.IsAutoSave)));

        // Closing resets the active path to empty and removes every structured context. The
        // plug-in value must therefore come back from the file alone.
        app.OnFileCloseExecute();

        Assert.False(app.IsFileOpened());
        Assert.Empty(app.FileProperties.ActivTiaFilePath);
        Assert.Empty(app.StructuredContextContainer.Contexts);

        var result = app.OnFileOpenExecute(file, true, false, true);

        // The open reports valid and rebuilds the solution and its project by name in the shared
        // graph.
        Assert.True(result.IsValid);
        Assert.Equal("Plant", _graph.GetSolution().Name);
        Assert.Contains(_graph.GetAllProjectsInGraph(), project => project.Name == "Line 4");
        Assert.Equal(file, app.FileProperties.ActivTiaFilePath);
        // The stored false value survives save, close and open under the project's id.
        Assert.True(_pluginStorages.GetStorage(navigation).TryGetValue(line.Id, "IsExpanded", out bool expanded));
        Assert.False(expanded);
        // After the open, the business machine waits for input, and loading does not mark the
        // solution dirty.
        Assert.IsType<BusinessWaitingForInputState>(_business.GetCurrentState());
        Assert.False(_changes.HasSubjectChanged);
    }

    [Fact]
    public void AFileOfANewerProgramOrNoProjectIsRefusedAndTheOpenSolutionStays()
    {
        var app = _app;
        _graph.CreateProject(_graph.CreateSolution("Plant"), "Line 4");
        var newer = Path.Combine(_folder, "Newer.tia");
        // Serialises the current graph and overwrites its version attribute with a much higher
        // one, so the file claims to come from a newer program.
        var root = new TiaFileSerializerFactory().Construct(_graph).Serialize();
        root.SetAttributeValue(global::Cyravex.Business.SelectionTool.Serialization.Xml.Attributes.Version, "9999.0.0.0");
        root.Save(newer);
        var noProject = Path.Combine(_folder, "Notes.tia");
        // Plain text is not a project document, so the open must report invalid rather than throw.
        File.WriteAllText(noProject, "plain text");

        Assert.False(app.OnFileOpenExecute(newer, true, true, true).IsValid);
        Assert.False(app.OnFileOpenExecute(noProject, true, true, true).IsValid);
        // Reading the newer file directly gives null instead of a result.
        Assert.Null(app.ReadTiaFile(newer, false, true));

        // Refused opens leave the existing solution in the graph, set no active file and add no
        // recent entry.
        Assert.Equal("Plant", _graph.GetSolution().Name);
        Assert.Empty(app.FileProperties.ActivTiaFilePath);
        _settings.Verify(settings => settings.AddRecentProject(It.IsAny<FileInfo>()), Times.Never);
    }

    [Fact]
    public void ANewFileReplacesTheOpenSolutionByOneOfTheGivenNameWithItsProject()
    {
        var app = _app;
        _graph.CreateProject(_graph.CreateSolution("Plant"), "Line 4");

        app.OnFileNewExecute("Plant 2", true, false);

        Assert.Equal("Plant 2", _graph.GetSolution().Name);
        Assert.Equal(["Plant 2"], _graph.GetProjects(_graph.GetSolution()).Select(project => project.Name));
        Assert.Empty(app.FileProperties.ActivTiaFilePath);
        // The business states wait for input, where the new-file command selects the project.
        Assert.IsType<BusinessWaitingForInputState>(_business.GetCurrentState());
        // The navigation hears of the new solution as a created identifiable.
        _messenger.Verify(messenger => messenger.Publish<IdentifiableMessage>(It.Is<SolutionCreatedMessage>(message => message.Solution.Name == "Plant 2")));
        // The replaced solution is announced as closed.
        _messenger.Verify(messenger => messenger.Publish(It.IsAny<SolutionClosedMessage>()));
    }

    /// <summary>A stream given by the auto-save gets the graph and the current file stays as it was.</summary>
    [Fact]
    public void TheAutoSaveStreamGetsTheGraphWithoutChangingTheCurrentFile()
    {
        var app = _app;
        _graph.CreateProject(_graph.CreateSolution("Plant"), "Line 4");
        // Dirty before the auto-save. Unlike save-as, the stream save leaves the flag set.
        _changes.HasSubjectChanged = true;
        using var stream = new MemoryStream();

        // Passing a stream instead of a path takes the auto-save path.
        app.OnFileSaveExecute(stream);

        // The stream is rewound so a fresh serializer can read the written XML back.
        stream.Position = 0;
        var saved = new TiaFileSerializerFactory().Construct();
        saved.Deserialize(XElement.Load(stream));
        Assert.Contains(saved.SolutionGraph.GetAllProjectsInGraph(), project => project.Name == "Line 4");
        // No path becomes current and the change flag stays, since only a named save sets the file
        // and clears the flag.
        Assert.Empty(app.FileProperties.ActivTiaFilePath);
        Assert.True(_changes.HasSubjectChanged);
        // The save message is published with IsAutoSave true.
        _messenger.Verify(messenger => messenger.Publish(It.Is<FileSaveTechMessage>(message => message.IsAutoSave)));
    }
}
