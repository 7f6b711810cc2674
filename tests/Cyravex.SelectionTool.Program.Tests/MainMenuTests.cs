using System.ComponentModel;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.MainMenuBar.ViewModel;
using Cyravex.SelectionTool.Program.Navigation.SideBars.ViewModels;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The main menu's side bar buttons (078 SideBarCommandViewModel): a plug-in side bar module's button shows the module in
/// the project view's right side bar (080 RightSideBarViewModel, with the module's view model registered in the navigation
/// manager) through the shell's region service (016 RegionService), and hides it again. The menu bar and tool bar view
/// models themselves can't be created here: their types need the WPF runtime (PresentationFramework).
/// </summary>
[Collection("ServiceLocator")]
public class MainMenuTests
{
    [Fact]
    public void SideBarButtonOpensThePluginsSideBarInTheRightSideBarAndClosesItAgain()
    {
        var regionService = new RegionService();
        ServiceLocator.SetLocatorProvider(() => new Locator(new Dictionary<Type, object> { [typeof(IRegionService)] = regionService }));
        var sideBar = new LibrarySideBar();
        var sideBarContent = new Mock<ViewModelBase>().Object;
        var navigationManager = new Mock<INavigationManager>();
        navigationManager.Setup(m => m.GetViewModelForModule(sideBar.ModuleId)).Returns(sideBarContent);
        var rightSideBar = new RightSideBarViewModel(regionService, navigationManager.Object);
        var button = new SideBarCommandViewModel(Mock.Of<ILocaleAppComponent>(), sideBar);

        button.Command.Execute(null);

        Assert.True(regionService.IsModuleVisible(sideBar.ModuleId, "RightSideBar"));
        Assert.Same(sideBarContent, rightSideBar.ActiveModule);

        button.Command.Execute(null);

        Assert.False(regionService.IsModuleVisible(sideBar.ModuleId, "RightSideBar"));
        Assert.Null(rightSideBar.ActiveModule);
        Assert.False(rightSideBar.IsOpen);
    }

    /// <summary>A plug-in's side bar module (a library panel).</summary>
    private sealed class LibrarySideBar : SideBarPluginModule
    {
        public override string GetTitle(CultureInfo culture) => "Library";
        public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph) => null;
        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes) { }
        public override void OnHide(INotifyPropertyChanged viewModel) { }
    }
}
