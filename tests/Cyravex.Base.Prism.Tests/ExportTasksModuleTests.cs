using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The export tasks module: wired only while the AWS export feature is on; a close without uploads goes ahead.</summary>
public class ExportTasksModuleTests
{
    private static (ExportTasksModule Module, Mock<INavigationManager> Navigation, Mock<IApplicationTerminationObserver> Observer)
        CreateModule(FeatureMode mode)
    {
        var features = Mock.Of<IFeatureService>(service => service.GetMode(TstEcadAwsExportFeature.Instance) == mode);
        var observer = new Mock<IApplicationTerminationObserver>();
        var termination = Mock.Of<IApplicationTerminationService>(service => service.CreateObserver() == observer.Object);
        var navigation = new Mock<INavigationManager>();
        var module = new ExportTasksModule(features, termination, Mock.Of<IPopupService>(), Mock.Of<ITstEcadExportService>(),
            Mock.Of<ICommercialService>(), navigation.Object, Mock.Of<ICultureProvider>(), Mock.Of<ITextProvider<string>>(),
            Mock.Of<IStateMachineClientApplication>(), Mock.Of<IMessenger>());
        return (module, navigation, observer);
    }

    [Fact]
    public void TheModuleIsWiredOnlyWhileTheFeatureIsOnAndACloseWithoutUploadsGoesAhead()
    {
        var (off, offNavigation, offObserver) = CreateModule(TstEcadAwsExportFeature.DefaultMode);
        off.Initialize();
        Assert.Empty(offNavigation.Invocations);

        var (on, onNavigation, onObserver) = CreateModule(TstEcadAwsExportFeature.EnabledMode);
        on.Initialize();
        Assert.NotEmpty(onNavigation.Invocations);

        onObserver.Raise(o => o.PublisherNotification += null);
        onObserver.Verify(o => o.Terminate(true), Times.Once);
        offObserver.Verify(o => o.Terminate(It.IsAny<bool>()), Times.Never);
    }
}
