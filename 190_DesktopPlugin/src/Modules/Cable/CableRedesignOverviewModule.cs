/*
 * Supplies the project-wide cable overview as a graph-level submodule. OnShow creates a cable
 * connection controller from the whole project and wraps a ProjectCableConnectionViewModel in a
 * navigation container that has no axis. It then initializes the container and returns it. Most
 * services come from Resolver, but the popup service is read from the PopupService property, so
 * both properties must be set before OnShow runs.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Frontend.ViewModels;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Plugin.Modules.Cable
{
    public class CableRedesignOverviewModule : PluginSubModule
    {
        public IInstanceProvider Resolver { get; set; }
        public ISizerNavigationService NavigationService { get; set; }
        public IReadOnlyGraph Graph { get; set; }
        public ISizerPluginPopUpService PopupService { get; set; }
        public ISizerGlobalization Globalization { get; set; }

        public override string GetTitle(CultureInfo culture)
        {
            const string sizerResourceStringKey = "ID_CableOverview";
            var translatedValue =
                Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(sizerResourceStringKey);
            return translatedValue;
        }

        /// <summary>
        /// Visible for any graph, with no check of its contents.
        /// </summary>
        public override bool IsVisible(IReadOnlyGraph graph) => true;

        public override string Category => DeviceModuleTypes.ConfigurationType;

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        /// <summary>
        /// The controller and view model are built from the resolved IProject rather than from the
        /// graph passed in.
        /// </summary>
        public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph)
        {
            var project = Resolver.Resolve<IProject>();
            var factory = Resolver.Resolve<IProjectCableConnectionControllerFactory>();
            var controller = factory.Create(project);

            ICableProductMigratorFactory cableProductMigratorFactory =
                Resolver.Resolve<ICableProductMigratorFactory>();

            // PopupService is the injected property rather than a resolved instance, so a null
            // property would reach the view model as null. The container gets null where
            // AxisCableConnectionModule passes an axis, and gets
            // SizerModule.ProjectCableConnection as its module.
            var viewModel = new ContainerForNavigatableViewModel(new ProjectCableConnectionViewModel(controller,
                    project,
                    PopupService,
                    Resolver.Resolve<ISizerDesktopGlobalization>(),
                    Resolver.Resolve<ISizerNavigationService>(),
                    Resolver.Resolve<ISizerNavigator>(),
                    Resolver.Resolve<ISizerModuleNameResolver>(),
                    cableProductMigratorFactory),
                null,
                Resolver.Resolve<ISizerNavigator>(),
                SizerModule.ProjectCableConnection);

            viewModel.Initialize();
            return viewModel;
        }
    }
}
