/*
 * Creates the dimensioning view model, in which a motor module is selected for an axis. Unlike the
 * configuration page, it finds the axis directly from the device id, and it throws if no axis is
 * found instead of returning nothing. From that axis it takes the current motor module and builds
 * a product migrator over the system-construction and motor-module database adapters. It also
 * builds a ramp-up controller and a repair controller for the axis. The resulting view model gets
 * these, the project, the navigation and popup services, and many resolved services and factories.
 * The axis is held in a field until hide clears it.
 */
using System;
using System.ComponentModel;
using Desktop.Common.PlugIn.Types;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.MotorModule;
using Desktop.Converter.UI.Frontend.MotorModule.ViewModels;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using IMotorModule = Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IMotorModule;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.MotorModule
{
    internal class MotorModuleDimensioningModule : DeviceModuleBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the navigation service that allows the plugin to change
        /// which plugin in the application is active.
        /// </summary>
        public ISizerNavigationService NavigationService { get; set; } = null!;

        /// <summary>
        /// Passed straight into the view model, so it has to be set before show; like the
        /// navigation service it starts as null.
        /// </summary>
        public ISizerPluginPopUpService PopupService { get; set; } = null!;

        public ISizerGlobalization Globalization { get; set; } = null!;

        #endregion

        #region fields

        /// <summary>
        /// Holds the axis of the device currently shown; it is assigned in show and reset in hide.
        /// </summary>
        private IAxis _axis;

        #endregion


        /// <inheritdoc />
        public override string GetTitle(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Dimension");
        }

        /// <inheritdoc />
        public override string Category => DeviceModuleTypes.DimensioningType;

        /// <inheritdoc />
        protected override INotifyPropertyChanged? OnShowViewModel(IReadOnlyDevice device)
        {
            var projectAdapter = Resolver.Resolve<IProject>();
            // With projectAdapter?, a project that fails to resolve also leaves the axis null, so
            // it ends up at the same exception below.
            _axis = projectAdapter?.GetAxisByDevice(device.Id);

            if (_axis == null)
            {
                // A dimensioning page cannot be built without an axis, so this case fails loudly
                // instead of showing an empty page.
                throw new InvalidOperationException("Could not find axis in project");
            }

            var rampUpController = Resolver.Resolve<IRampUpControllerFactory>().Create(_axis);

            // The motor module already on the axis is what the migrator works from; the migrator
            // is built once per show.
            IMotorModule motorModule = _axis.GetMotorModule();

            var sysConstrDatabase = Resolver.Resolve<IDBAdapterForSysConstr>();
            var motorModuleDatabase = Resolver.Resolve<IDBAdapterForMotorModules>();

            // The migrator gets both database adapters so it can compare the current module
            // against system-construction data and motor-module data.
            var productMigrator = new MotorModuleProductMigrator(motorModule, sysConstrDatabase, motorModuleDatabase);

            // The project adapter and the navigation service go to the view model along with the
            // axis, unlike on the configuration page.
            var viewModel = new MotorModuleDimensioningViewModel(Resolver.Resolve<IChangeObserver>(),
                _axis, projectAdapter, Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<ISizerDesktopGlobalization>(), Resolver.Resolve<IStatisticService>(),
                Resolver.Resolve<IServiceBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>>(),
                Resolver.Resolve<IAxisDataForMMFactory>(), Resolver.Resolve<IMotorModuleDataFactory>(),
                Resolver.Resolve<IMotorData4ConverterDimensioningFactory>(), PopupService,
                Resolver.Resolve<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>>(),
                Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(), NavigationService, Resolver.Resolve<ISizerModuleNameResolver>(),
                Resolver.Resolve<IDownloadableDatasheet>(),
                Resolver.Resolve<IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>>(), Resolver.Resolve<IConfigInputBuilderFactory>(),
                Resolver.Resolve<IDimensioningSpecificationsFactory>(), Resolver.Resolve<IMotorModuleInputFactory>(),
                Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                rampUpController, Resolver.Resolve<IFeatureToggleState>(),
                productMigrator, Resolver.Resolve<IRepairMotorModuleConfigControllerFactory>().Create(_axis),
                Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));
            // The view model is initialized before it is returned, so the host gets it ready to
            // display.
            viewModel.Initialize();
            return viewModel;
        }

        /// <inheritdoc />
        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            Plugin.SizerModuleHelper.HandleOnHide(viewModel);
            // The reference is cleared after the helper runs, even if it is already null.
            _axis = null!;
        }
    }
}
