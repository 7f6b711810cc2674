using System.Globalization;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO;
using Cyravex.IO.Excel;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.SelectionTool.Program.Modules.MlfbConverter.ViewModels;
using Cyravex.SelectionTool.Program.Modules.MlfbStatistic.Core;
using Cyravex.SelectionTool.Program.Modules.Options.Core;
using Cyravex.SelectionTool.Program.Navigation;
using Cyravex.ServiceLocation;
using Moq;
using Xunit;
using MlfbStatisticViewModel = Cyravex.SelectionTool.Program.Modules.MlfbStatistic.ViewModels.MasterViewModel;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// Program modules (079) and navigation (080) in plain use: a support link on a row without candidates, an update check
/// that finds nothing, a price query that returns nothing, prices that arrive after the capture, a removed property of
/// the current device, and a module selection made elsewhere in the program.
/// </summary>
[Collection("ServiceLocator")]
public sealed class ProgramModulesAndNavigationTests
{
    [Fact]
    public async Task TheSupportLinkOfAnUnknownNumberWithoutCandidatesDoesNothing()
    {
        var commercial = new Mock<ICommercialService>();
        // An empty catalogue leaves the row without candidates, so nothing is selected.
        var row = new InvalidMlfbViewModel(new ProductStatus("1AB2345-6CD78-9EF0", null, "unknown"), [], commercial.Object, Mock.Of<ILocaleAppComponent>());

        await row.SupportLinkClickCommand.Execute();

        Assert.Null(row.SelectedComparableMlfb);
        commercial.Verify(c => c.OpenSupportUrl(It.IsAny<string>(), It.IsAny<CultureInfo>()), Times.Never);
    }

    [Fact]
    public async Task AnUpdateCheckThatFindsNoUpdateIsNoLongerRunning()
    {
        var updates = new Mock<IUpdateService>();
        updates.Setup(u => u.CheckUpdateAsync()).ReturnsAsync((UpdateInformation)null);
        var monitoring = new UpdateProcessMonitoring(updates.Object, Mock.Of<IAppSettings>(), _ => { }, Mock.Of<IPostponeUpdateService>());

        await monitoring.CheckHasUpdate(true);

        Assert.False(monitoring.IsCheckingForUpdate);
        updates.Verify(u => u.DownloadUpdateAsync(), Times.Never);
    }

    [Fact]
    public void APriceQueryThatReturnsNothingClosesTheWaitingPopupAndEndsTheRequest()
    {
        var commercial = new Mock<ICommercialService>();
        var waiting = new Mock<IInfoWaitingPopUpService>();
        var statistic = CreateStatistic(commercial.Object, waiting.Object);
        statistic.PriceRequestRunning = true;

        // What the commercial service hands back when none of the article numbers got a price.
        Invoke(statistic, "OnAllMlfbPricesCallback", (object)Array.Empty<CommercialData>());

        Assert.False(statistic.PriceRequestRunning);
        waiting.Verify(w => w.StopWaitingPopUp(), Times.Once);
    }

    [Fact]
    public void PricesArrivingAfterTheCaptureGoIntoTheTotalPrice()
    {
        var commercial = new Mock<ICommercialService>();
        commercial.Setup(c => c.IsSignedInToMall()).Returns(true);
        commercial.Setup(c => c.IsMember()).Returns(true);
        var statistic = CreateStatistic(commercial.Object, Mock.Of<IInfoWaitingPopUpService>());
        var captured = new List<StatisticObject> { new() { Mlfb = "1AB2345-6CD78-9EF0", OrdersCount = 2 } };
        // The capture adds the files and builds the global statistic before the prices are in.
        statistic.StatisticObjects.Add(captured[0]);
        Invoke(statistic, "DefineGlobalStatistic");

        Invoke(statistic, "OnPriceCallback", new List<CommercialData> { new("1AB2345-6CD78-9EF0", "EUR", "Rail", 12, 1) }, captured);

        Assert.Contains("Gesamtpreis:\t24", statistic.GlobalStatistic);
    }

    [Fact]
    public void AModuleSelectedElsewhereIsShownBeforeTheProjectNavigationSelectedOneItself()
    {
        Action<ModuleInProjectSelectedState> onSelected = null;
        var application = new Mock<IStateMachineClientApplication>();
        application.Setup(a => a.Subscribe(It.IsAny<Action<ModuleInProjectSelectedState>>()))
            .Callback<Action<ModuleInProjectSelectedState>>(action => onSelected = action);
        var documentation = new Tab("Documentation");
        var navigation = new Mock<INavigationManager>();
        navigation.Setup(n => n.GetViewModelForModule("Documentation")).Returns(documentation);
        // The project navigation's view model is internal to 080; it is built as the navigation manager builds it.
        var type = typeof(NavigationManager).Assembly.GetType("Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.ViewModel.ModuleNavigationProjectViewModel")!;
        var viewModel = Activator.CreateInstance(type, navigation.Object, Mock.Of<IPluginRepository>(), Mock.Of<IPluginGraphAccessorFactory>(),
            Mock.Of<IExtensibleGroupRepository>(), application.Object, Mock.Of<IStateMachineClientBusiness>(), null)!;

        onSelected!(new ModuleInProjectSelectedState { AppModule = "Documentation" });

        Assert.Same(documentation, type.GetProperty("SelectedModule")!.GetValue(viewModel));
    }

    [Fact]
    public void ARemovedPropertyOfTheCurrentDeviceIsIgnoredByTheNavigation()
    {
        var device = new Device("Device_1", "ControllerType");
        var business = new Mock<IStateMachineClientBusiness>();
        var navigation = (NavigationManager)RuntimeHelpers.GetUninitializedObject(typeof(NavigationManager));
        SetField(navigation, "_businessStateClient", business.Object);
        SetField(navigation, "_currentDevice", device);
        SetField(navigation, "_currentDeviceTypeId", "ControllerType");
        // A tracked Reset of the device's property collection carries no new items.
        var changes = new List<IEnumerable<object>> { new object[] { device, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset) } };

        navigation.ObserverSubjectUpdated(changes, null);

        business.Verify(b => b.SelectDevice(It.IsAny<Device>()), Times.Never);
    }

    // The statistic dialog's constructor needs WPF (its dialog service), which this machine lacks; the fields it
    // resolves from the service locator are set directly.
    private static MlfbStatisticViewModel CreateStatistic(ICommercialService commercial, IInfoWaitingPopUpService waiting)
    {
        var connection = new Mock<IConnectionService>();
        connection.Setup(c => c.CheckInternetConnection()).Returns(true);
        var statistic = (MlfbStatisticViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MlfbStatisticViewModel));
        SetField(statistic, "_commercialService", commercial);
        SetField(statistic, "_connectionService", connection.Object);
        SetField(statistic, "_infoWaitingPopupService", waiting);
        return statistic;
    }

    private static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);

    private static void Invoke(object target, string name, params object[] arguments) =>
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(target, arguments);

    private sealed class Tab(string moduleNameId) : ModuleViewModelBase(moduleNameId);
}
