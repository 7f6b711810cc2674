/*
 * Supplies the motion-control page for an axis group. GetTitle translates a fixed resource key.
 * OnShow builds an AxisMotionControlViewModel from the resolved project, the group's id and a set
 * of resolved services, then initializes it and returns it. Resolver must be set before either
 * method runs.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Axis.UI.Frontend.ViewModels;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Axis
{
    public class AxisMotionControlModule : PluginGroupModule
    {
        public IInstanceProvider Resolver { get; set; }

        public override string GetTitle(CultureInfo culture)
        {
            const string sizerResourceStringKey = "ID_Axis_MotionControl";
            var translatedValue =
                Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(sizerResourceStringKey);
            return translatedValue;
        }

        /// <summary>
        /// The page is offered for every group without any check.
        /// </summary>
        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;
        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // A null group yields null instead of an exception, so the host gets no view model in
            // that case.
            if (group is not null)
            {
                var project = Resolver.Resolve<IProject>();
                // Only the group's Id is passed, not a looked-up axis, and the view model receives
                // the project alongside it to resolve what it needs.
                var viewModel = new AxisMotionControlViewModel(project, group.Id,
                    Resolver.Resolve<ISizerDesktopGlobalization>(),
                    Resolver.Resolve<ISizerNavigator>(), Resolver.Resolve<ISizerNavigationService>(),
                    Resolver.Resolve<ISizerPluginPopUpService>(), Resolver.Resolve<ISizerModuleNameResolver>(), Resolver.Resolve<IChangeObserver>(), Resolver.Resolve<IFeatureToggleState>());
                viewModel.Initialize();
                return viewModel;
            }

            return null;
            
        }
    }
}
