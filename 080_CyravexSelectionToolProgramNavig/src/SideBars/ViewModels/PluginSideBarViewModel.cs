// PluginSideBarViewModel: a plug-in's side bar module in the portal view (missing from the first commit; the portal's MasterViewModel
// creates it when a side bar module is selected and resets it when another one replaces it). It shows what the module's OnShow
// returns and hides it again on reset.
using System.ComponentModel;
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.SideBars.ViewModels
{
    public class PluginSideBarViewModel : ViewModelBase
    {
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly SideBarPluginModule _module;

        public PluginSideBarViewModel(SideBarPluginModule module, ILocaleAppComponent localeAppComponent, IReadOnlyGraph graph,
            IChangeTrackingService changeTracking)
        {
            _module = module;
            _localeAppComponent = localeAppComponent;
            Content = module.OnShow(graph);
            _localeAppComponent.CultureChanged += OnCultureChanged;
        }

        public string ModuleId => _module.ModuleId;

        /// <summary>
        /// The view model that the plug-in's module shows.
        /// </summary>
        public INotifyPropertyChanged Content { get; private set; }

        public string Title => _module.GetTitle(_localeAppComponent.CurrentCulture ?? CultureInfo.CurrentUICulture);

        public override void Reset()
        {
            _localeAppComponent.CultureChanged -= OnCultureChanged;
            if (Content != null)
            {
                _module.OnHide(Content);
                Content = null;
                RaisePropertyChanged(nameof(Content));
            }

            base.Reset();
        }

        private void OnCultureChanged(object sender, CultureEventArgs e)
        {
            RaisePropertyChanged(nameof(Title));
        }
    }
}
