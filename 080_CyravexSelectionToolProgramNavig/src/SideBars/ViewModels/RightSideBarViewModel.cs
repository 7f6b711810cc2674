// RightSideBarViewModel: the project view's right side bar (missing from the first commit; NavigationManager creates it and hands it to
// the shell's ProjectViewModel as "RightSideBar"). It shows the registered module that the region service opens in that region.
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.SideBars.ViewModels
{
    public class RightSideBarViewModel : ViewModelBase
    {
        public const string RegionName = "RightSideBar";

        private readonly INavigationManager _navigationManager;
        private readonly IRegionService _regionService;
        private ViewModelBase _activeModule;

        public RightSideBarViewModel(IRegionService regionService, INavigationManager navigationManager)
        {
            _regionService = regionService;
            _navigationManager = navigationManager;
            _regionService.RegionChanged += OnRegionChanged;
        }

        /// <summary>
        /// The module shown in the side bar; null while the side bar is closed.
        /// </summary>
        public ViewModelBase ActiveModule
        {
            get => _activeModule;
            private set
            {
                if (ReferenceEquals(_activeModule, value))
                {
                    return;
                }

                _activeModule = value;
                RaisePropertyChanged(nameof(ActiveModule));
                RaisePropertyChanged(nameof(IsOpen));
            }
        }

        public bool IsOpen => ActiveModule != null;

        public override void Dispose()
        {
            _regionService.RegionChanged -= OnRegionChanged;
            base.Dispose();
        }

        private void OnRegionChanged(object sender, RegionChangedEventArgs e)
        {
            if (e.RegionName != RegionName || string.IsNullOrEmpty(e.ModuleId))
            {
                return;
            }

            ActiveModule = _regionService.IsModuleVisible(e.ModuleId, RegionName)
                ? _navigationManager.GetViewModelForModule(e.ModuleId)
                : null;
        }
    }
}
