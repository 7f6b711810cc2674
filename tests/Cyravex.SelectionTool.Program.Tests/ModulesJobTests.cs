/*
 * Drives the program modules' view models against mocked services: the MLFB converter finds the
 * order numbers that the product service reports as replaced or removed, the price options write
 * to the settings and read back from them, the feedback tab takes its text and pages from the
 * editions service, and the startup licence popup enables OK only while the licence is agreed to.
 * The options view models find their services through the static service locator, so
 * InstallOptionsServices must run before they are created. The class is in the ServiceLocator
 * collection, so xUnit never runs it at the same time as other classes that replace the same
 * static provider.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Core;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Modules.AboutLicense;
using Cyravex.SelectionTool.Program.Modules.AboutLicense.ViewModels;
using Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Moq;
using Xunit;
using MlfbConverterViewModel = Cyravex.SelectionTool.Program.Modules.MlfbConverter.ViewModels.MasterViewModel;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// Jobs of the program modules (079) as the shell joins them: the MLFB converter, the price and feedback options and the
/// startup licence agreement. The modules' views and the popup and dialog services are WPF and don't run here; the view models do.
/// </summary>
[Collection("ServiceLocator")]
public sealed class ModulesJobTests
{
    [Fact]
    public void TheMlfbConverterOffersTheSuccessorOfAnOrderNumberThatLeftTheCatalogue()
    {
        // The graph gets one device holding one rack, and the rack's order number is not in the
        // list that GetAllMlfb returns below; after Init the test expects it to be the only
        // invalid row.
        var graph = SolutionFactory.CreateGraph();
        graph.Add(SolutionFactory.CreateSolution("Plant"));
        var device = graph.CreateDevice(graph.CreateProject(graph.GetSolution(), "Line 1"), "PLC_1", "S7_1500");
        graph.CreateRack(device, "6ES7590-1AB60-0AA0");
        var products = new Mock<IProductService>();
        products.Setup(p => p.GetAllMlfb(It.IsAny<EditionsFilterMode>())).Returns(["6ES7590-1AB60-0AA1", "6ES7511-1AK02-0AB0"]);
        // Every queried number is reported as replaced by the same successor, so the relations map
        // the rack's number to that successor.
        products.Setup(p => p.GetProductStatus(It.IsAny<IEnumerable<string>>()))
            .Returns<IEnumerable<string>>(mlfbs => mlfbs.Select(mlfb => new ProductStatus(mlfb, "6ES7590-1AB60-0AA1", "replace")).ToList());

        var converter = new MlfbConverterViewModel(graph, Mock.Of<ILocaleAppComponent>(), products.Object, Mock.Of<ICommercialService>(), Mock.Of<IPluginRepository>());
        // Init reads the graph and the product service; InvalidMlfbs and GetMlfbRelations are
        // checked only after it has run.
        converter.Init();

        var row = Assert.Single(converter.InvalidMlfbs);
        Assert.Equal("6ES7590-1AB60-0AA0", row.InvalidMlfb);
        Assert.Equal(new Dictionary<string, object> { ["6ES7590-1AB60-0AA0"] = "6ES7590-1AB60-0AA1" }, converter.GetMlfbRelations());

        // A number that was removed without successor is converted to nothing.
        products.Setup(p => p.GetProductStatus(It.IsAny<IEnumerable<string>>()))
            .Returns<IEnumerable<string>>(mlfbs => mlfbs.Select(mlfb => new ProductStatus(mlfb, null, "removed")).ToList());
        // A new converter is built and initialised after the mock was set up again, so its
        // relations come from the removed statuses with no successor.
        var removed = new MlfbConverterViewModel(graph, Mock.Of<ILocaleAppComponent>(), products.Object, Mock.Of<ICommercialService>(), Mock.Of<IPluginRepository>());
        removed.Init();
        // The invalid number is still a key, and its value is null rather than a successor.
        Assert.Null(removed.GetMlfbRelations()["6ES7590-1AB60-0AA0"]);
    }

    [Fact]
    public void ThePriceOptionsAreSavedToTheSettingsAndReadBackAndEachChangeEmptiesThePriceCaches()
    {
        var settings = new Mock<IAppSettings>();
        // SetupAllProperties makes every settings property store what is written to it, so the
        // view models' writes can be read back and a second view model sees them.
        settings.SetupAllProperties();
        // Starting from list prices makes ticking the custom price a real change.
        settings.Object.PriceMode = PriceMode.ListPrice;
        var companies = new Dictionary<string, UserCompanyData>
        {
            ["1001"] = new() { SapAccountId = "1001", DisplayName = "Plant Works" },
            ["2002"] = new() { SapAccountId = "2002", DisplayName = "Line Builders" },
        };
        var commercial = new Mock<ICommercialService>();
        commercial.Setup(c => c.HasMallAccess()).Returns(true);
        commercial.SetupGet(c => c.AvailableUserCompanies).Returns(companies);
        // Mall access is granted, two companies are offered, and the selected account id is echoed
        // back, or 1001 when null is passed.
        commercial.Setup(c => c.SetAndGetSelectedSapAccountId(It.IsAny<string>())).Returns<string>(id => id ?? "1001");
        // Installed before the view models are built; they take only a name, and find their
        // services through the locator.
        InstallOptionsServices(settings.Object, commercial.Object);

        var prices = new PriceSettingsViewModel("Options.Prices");
        prices.IsCustomPriceChecked = true;
        prices.SelectedCompany = companies["2002"];
        // Sixty characters are entered, and the settings are expected to hold only the first
        // fifty.
        prices.SpecialPriceAgreement = new string('A', 60);

        Assert.Equal(PriceMode.CustomerPrice, settings.Object.PriceMode);
        Assert.Equal("2002", settings.Object.SapAccountId);
        Assert.Equal(new string('A', 50), settings.Object.SpecialPriceAgreement);
        // A second view model over the same settings reopens the options; it must show everything
        // the first one saved.
        var reopened = new PriceSettingsViewModel("Options.Prices");
        Assert.True(reopened.IsCustomPriceChecked);
        Assert.False(reopened.IsListPriceChecked);
        Assert.Equal("Line Builders", reopened.SelectedCompanyDisplayName);
        Assert.True(reopened.IsCompanySelectionEnabled);
        // Each cache is expected to be cleared exactly once over the whole sequence of changes
        // above.
        commercial.Verify(c => c.ClearCommercialDataCache(), Times.Once);
        commercial.Verify(c => c.ClearPriceCaches(), Times.Once);
    }

    [Fact]
    public void TheFeedbackTabShowsTheEditionsFeedbackTextAndPages()
    {
        var editions = new Mock<IEditionsService>();
        editions.Setup(e => e.GetLocalizedFeedbackText()).Returns("Tell us what you miss.");
        editions.SetupGet(e => e.FeedbackUrls).Returns(["https://feedback.example/tst"]);
        // Only the editions service has behaviour here; the settings and commercial services are
        // bare mocks.
        InstallOptionsServices(Mock.Of<IAppSettings>(), Mock.Of<ICommercialService>(), editions.Object);

        var feedback = new FeedbackViewModel("Options.Feedback");

        // The content presenter carries the editions service's text and pages unchanged.
        Assert.Equal("Tell us what you miss.", feedback.ContentPresenter.FeedbackText);
        Assert.Equal(["https://feedback.example/tst"], feedback.ContentPresenter.FeedbackUrls);
    }

    [Fact]
    public void TheStartupLicenceCanOnlyBeConfirmedOnceItIsAgreedToAndCancellingWithdrawsTheAgreement()
    {
        var settings = new Mock<IAppSettings>();
        // LicenseConsidered starts false and keeps whatever is written to it, so the popup's
        // commands can change it and the test can read it.
        settings.SetupProperty(s => s.LicenseConsidered, false);
        // The wrapper bundles every service that the licence module takes; only the settings mock
        // has behaviour.
        var wrapper = new AboutLicenseServiceWrapper(settings.Object, Mock.Of<ICommercialService>(), Mock.Of<IEditionsService>(),
            Mock.Of<ILocaleAppComponent>(), Mock.Of<IProductService>(), Mock.Of<IShortcutService>(), Mock.Of<IStatisticsService>(),
            Mock.Of<ITextAppComponent>(), Mock.Of<IPluginRepository>(), Mock.Of<IFileLocator>(), Mock.Of<IAppAssemblyService>(),
            Mock.Of<ITextProvider<string>>());
        ViewModelBase registered = null;
        var navigation = new Mock<INavigationManager>();
        // The module registers its view model with the navigation manager; the callback keeps that
        // instance, so the test drives the popup that the module itself made.
        navigation.Setup(n => n.RegisterModule(StartupLicenseViewModel.ApplikationModuleName, It.IsAny<ViewModelBase>()))
            .Callback<string, ViewModelBase>((_, viewModel) => registered = viewModel);

        new StartupLicenseModule(wrapper, navigation.Object).Initialize();
        var popup = Assert.IsType<StartupLicenseViewModel>(registered);
        // The popup is refreshed before its content presenter and commands are checked.
        popup.Refresh();

        Assert.NotNull(popup.ContentPresenter);
        Assert.False(popup.OkCommand.CanExecute(null));
        // Writing the agreement straight to the settings enables OK, so OK follows the current
        // setting.
        settings.Object.LicenseConsidered = true;
        Assert.True(popup.OkCommand.CanExecute(null));
        // Cancel writes the agreement back to false, which disables OK again.
        popup.CancelCommand.Execute(null);
        Assert.False(settings.Object.LicenseConsidered);
        Assert.False(popup.OkCommand.CanExecute(null));
    }

    /// <summary>The services that the shell registers and the options tabs take from the service locator.</summary>
    private static void InstallOptionsServices(IAppSettings settings, ICommercialService commercial, IEditionsService editions = null)
    {
        // Replaces the static locator's provider with one over these services. IEditionsService
        // falls back to a bare mock when none is passed.
        ModulesLocator.Install(new Dictionary<Type, object>
        {
            [typeof(IAppSettings)] = settings,
            [typeof(ICommercialService)] = commercial,
            [typeof(ITextProvider<string>)] = Mock.Of<ITextProvider<string>>(),
            [typeof(ILocaleAppComponent)] = Mock.Of<ILocaleAppComponent>(),
            [typeof(IEditionsService)] = editions ?? Mock.Of<IEditionsService>(),
            [typeof(IMessenger)] = Mock.Of<IMessenger>(),
            [typeof(IShortcutService)] = Mock.Of<IShortcutService>(),
            [typeof(IPluginRepository)] = Mock.Of<IPluginRepository>(),
        });
    }

    /// <summary>The host's service locator, holding the services that the modules ask it for.</summary>
    private sealed class ModulesLocator(Dictionary<Type, object> services) : IServiceLocator
    {
        /// <summary>
        /// Unregistered types give null, keys are ignored, and the all-instances forms yield a
        /// one-element sequence.
        /// </summary>
        public object GetService(Type serviceType) => services.GetValueOrDefault(serviceType);
        public object GetInstance(Type serviceType) => GetService(serviceType);
        public object GetInstance(Type serviceType, string key) => GetService(serviceType);
        public TService GetInstance<TService>() => (TService)GetService(typeof(TService));
        public TService GetInstance<TService>(string key) => GetInstance<TService>();
        public TService TryGetInstance<TService>() => GetInstance<TService>();
        public TService TryGetInstance<TService>(string key) => GetInstance<TService>();
        public IEnumerable<object> GetAllInstances(Type serviceType) => [GetService(serviceType)];
        public IEnumerable<TService> GetAllInstances<TService>() => [GetInstance<TService>()];

        /// <summary>
        /// SetLocatorProvider takes a factory, so each call to the static locator gets a new
        /// ModulesLocator over the same dictionary; the last Install replaces any earlier provider.
        /// </summary>
        public static void Install(Dictionary<Type, object> services) => ServiceLocator.SetLocatorProvider(() => new ModulesLocator(services));
    }
}
