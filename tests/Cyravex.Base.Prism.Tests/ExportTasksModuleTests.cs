/*
 * Checks, with Moq mocks, how ExportTasksModule reacts to the cloud ECAD export feature mode and
 * to mall connection changes. CreateModule builds the module and its view-model factory without
 * running their constructors and fills their private fields by reflection from the shared mocks,
 * so each test calls it before Initialize. Initialize reads the feature mode once and then either
 * registers the export tasks page and reacts to MallConnectionChanged, or does neither. The
 * messenger mock, which the module's state service also holds, records whether a
 * PortalViewActivatedTechMessage was published after each raised event.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The export tasks module: with the cloud ECAD export feature switched on it registers its page and, when the mall
/// connection changes while that page is shown and the export service is gone, sends the shell back to the start view.
/// The module's constructor (and that of its view-model factory) names 283's IPopupService, whose generic members are
/// constrained on WPF controls, which this host lacks: the test sets the fields the constructors set, the popup
/// service staying null.
/// </summary>
public class ExportTasksModuleTests
{
    private readonly Mock<IFeatureService> _features = new();
    private readonly Mock<ITstEcadExportService> _exportService = new();
    private readonly Mock<ICommercialService> _commercial = new();
    private readonly Mock<INavigationManager> _navigation = new();
    private readonly Mock<IStateMachineClientApplication> _application = new();
    private readonly Mock<IMessenger> _messenger = new();

    /// <summary>
    /// Sets the feature mock to answer the given mode before the module exists, so Initialize sees
    /// that mode on its first read. GetUninitializedObject skips both constructors, so any field
    /// not set below stays null or default, and every field that the tested paths read has to be
    /// listed here.
    /// </summary>
    private ExportTasksModule CreateModule(FeatureMode mode)
    {
        _features.Setup(f => f.GetMode(TstEcadAwsExportFeature.Instance)).Returns(mode);
        var factory = (QuadatoExportViewModelFactory)RuntimeHelpers.GetUninitializedObject(typeof(QuadatoExportViewModelFactory));
        Set(factory, "_cultureProvider", Mock.Of<ICultureProvider>());
        Set(factory, "_textProvider", Mock.Of<ITextProvider<string>>());
        var module = (ExportTasksModule)RuntimeHelpers.GetUninitializedObject(typeof(ExportTasksModule));
        Set(module, "_featureService", _features.Object);
        Set(module, "_applicationTerminationService", new ApplicationTerminationService());
        Set(module, "_tstEcadExportService", _exportService.Object);
        // A real state service built on the same application and messenger mocks that the tests
        // set up and verify afterwards.
        Set(module, "_moduleStateService", new QuadatoExportModuleStateService(_application.Object, _messenger.Object));
        Set(module, "_commercialService", _commercial.Object);
        Set(module, "_navigationManager", _navigation.Object);
        Set(module, "_quadatoExportViewModelFactory", factory);
        return module;
    }

    [Fact]
    public void TheShellLeavesTheExportTasksPageWhenTheExportServiceIsGoneAfterAConnectionChange()
    {
        var module = CreateModule(TstEcadAwsExportFeature.EnabledMode);
        module.Initialize();
        _navigation.Verify(n => n.RegisterModule("ExportTasks", It.IsAny<ExportTasksViewModel>()));
        // Set after Initialize, because the state only matters when the connection event fires; it
        // marks the export tasks page as the one shown.
        _application.Setup(a => a.GetCurrentState()).Returns(new ApplicationModuleSelectedState { AppModule = "ExportTasks" });

        _exportService.Setup(s => s.IsServiceAvailable()).Returns(true);
        // The service is still available, so a connection change leaves the shell where it is and
        // no portal message is sent.
        _commercial.Raise(c => c.MallConnectionChanged += null);
        _messenger.Verify(m => m.Publish(It.IsAny<PortalViewActivatedTechMessage>()), Times.Never);

        _exportService.Setup(s => s.IsServiceAvailable()).Returns(false);
        // Times.Once counts every call so far, so it also shows that the first raise published
        // nothing and this one published exactly one message.
        _commercial.Raise(c => c.MallConnectionChanged += null);
        _messenger.Verify(m => m.Publish(It.IsAny<PortalViewActivatedTechMessage>()), Times.Once);
    }

    [Fact]
    public void WithTheFeatureInItsDefaultModeNothingIsWired()
    {
        var module = CreateModule(TstEcadAwsExportFeature.DefaultMode);
        module.Initialize();
        _application.Setup(a => a.GetCurrentState()).Returns(new ApplicationModuleSelectedState { AppModule = "ExportTasks" });

        _commercial.Raise(c => c.MallConnectionChanged += null);

        // In the default mode neither a registration nor a portal message happens, so the raised
        // event reaches no handler in the module.
        _navigation.Verify(n => n.RegisterModule(It.IsAny<string>(), It.IsAny<ViewModelBase>()), Times.Never);
        _messenger.Verify(m => m.Publish(It.IsAny<PortalViewActivatedTechMessage>()), Times.Never);
    }

    /// <summary>
    /// Finds only non-public instance fields declared on the target's runtime type; a renamed field
    /// makes GetField return null and the test fail with a NullReferenceException.
    /// </summary>
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);
}
