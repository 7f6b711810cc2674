/*
 * Supplies the properties panel for a control electronics group. When the group is shown, OnShow
 * takes the project and a set of services from Resolver, builds a CePropertiesViewModel for the
 * group's control electronics, initializes it and returns it. Change and hide notifications for
 * that view model are handed to SizerModuleHelper. Resolver must be assigned before GetTitle or
 * OnShow runs, because both dereference it with the null-forgiving operator. Devices are not
 * listed, and the panel is visible for every group.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.CE.UI.Frontend.ViewModels.ControlElectronics;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Microsoft.Extensions.DependencyInjection;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.UI.Backend;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.ControlUnit
{
    public class ControlElectronicsPropertiesModule : CustomGroupPropertiesModule
    {
        /// <summary>
        /// Assigned from outside and null until then; GetTitle and OnShow throw
        /// NullReferenceException if it is still unset.
        /// </summary>
        public IInstanceProvider? Resolver { set; get; }

        public override bool ShowDevices => false;

        public override string GetTitle(CultureInfo culture)
        {
            return Resolver!.Resolve<ISizerDesktopGlobalization>().
                    GetTranslatedText("ID_SpecialControlElectronicsProperties", true);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            if (group == null)
            {
                // Fails here, before group.Id is read below.
                throw new ArgumentNullException($"{nameof(group)} can't be null.");
            }

            var project = Resolver!.Resolve<IProject>();
            // The control electronics is looked up by group.Id, so the shown group's id must match
            // a control electronics entry in the project. The logger argument is null whenever
            // resolving ISizerLogging yields null.
            var viewModel = new CePropertiesViewModel
            (project,
             Resolver.Resolve<IChangeObserver>(),
             project.ControlElectronics.GetControlElectronics(group.Id),
             Resolver.Resolve<ISizerDesktopGlobalization>(),
             Resolver.Resolve<ISizerNavigator>(),
             Resolver.Resolve<IConfigurator>(),
             Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(),
             Resolver.Resolve<ISizerPluginPopUpService>(),
             Resolver.Resolve<IControlUnitConfigFactory>(),
             Resolver.Resolve<IControlUnitConfigInputBuilderFactory>(),
             Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller"),
             Resolver.Resolve<IPropertiesItemProvider>(),
             Resolver.Resolve<ISizerNavigationService>());

            // Initialize runs before the view model is returned, so the panel receives it ready to
            // bind.
            viewModel.Initialize();
            return viewModel;
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            // The change set is ignored; only the view model is passed on.
            SizerModuleHelper.HandleOnChange(viewModel);
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }
    }
}
