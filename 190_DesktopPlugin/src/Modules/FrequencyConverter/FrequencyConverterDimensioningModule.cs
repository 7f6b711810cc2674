/*
 * Provides the dimensioning view for a frequency converter device. Showing it resolves the axis
 * for the device's group and returns no view model when the group or axis is missing. It then
 * reads a feature mode that switches article text logging. It also builds a ramp-up controller and
 * a product migrator from the axis's frequency converter, portfolio settings and three database
 * adapters. All of these, with many resolver services and the module's own popup and navigation
 * properties, go into a DimensioningViewModel that is initialized and returned. Hiding runs the
 * shared hide helper and clears the axis.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.Infrastructure.Commons.Help;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.FrequencyConverter;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Plugin.Features;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Plugin.Modules.FrequencyConverter
{
    internal class FrequencyConverterDimensioningModule : DeviceModuleBase
    {
        /// <summary>
        /// Axis of the device being shown; it is set in OnShowViewModel and reset to null in
        /// OnHideViewModel.
        /// </summary>
        private IAxis? _axis;

        #region Properties

        /// <summary>
        /// Passed directly to the view model instead of being resolved, so the value assigned
        /// before showing is what the view model uses.
        /// </summary>
        public ISizerNavigationService NavigationService { get; set; }

        public ISizerPluginPopUpService PopupService { get; set; }
        /// <summary>
        /// Read on every show to set the article text logging flag. Only the EnabledMode result
        /// turns logging on, and any other mode turns it off. If this property is null at show
        /// time, the GetMode call throws NullReferenceException.
        /// </summary>
        public IFeatureService FeaturesService { get; set; }
        #endregion

        public override string GetTitle(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            // The culture argument is not used; the translation of the fixed key comes from the
            // resolved globalization service.
            return globalization.GetTranslatedText("ID_Dimension");
        }

        public override string Category => DeviceModuleTypes.DimensioningType;

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);

            if (_axis != null)
            {
                // Clearing the reference makes the next show look the axis up again instead of
                // reusing the previous one.
                _axis = null;
            }
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var project = Resolver.Resolve<IProject>();
            var group = device.GetGroup();
            // A missing group or a missing axis ends the show with a null view model rather than
            // an exception.
            if (group == null) return null;

            _axis = project.GetAxis(group.Id);
            if (_axis == null) return null;

            // SG-120022 Feature toggle bez. deaktivieren / aktivieren des loggings der angezeigten Artikeltexte
            var logArticleTextsEnabled = this.FeaturesService.GetMode(EnableArticleTextLogging.Instance) == EnableArticleTextLogging.EnabledMode;
            var rampUpControllerFactory = Resolver.Resolve<IRampUpControllerFactory>();
            // A new ramp-up controller is created for this axis on each show.
            var rampUpController = rampUpControllerFactory.Create(_axis);
            var frequencyConverter = _axis.GetFrequencyConverter();
            var portfolioSettings = _axis.GetPortfolioSettings();
            var dbAdapter = Resolver.Resolve<IDBAdapterForSysConstr>();
            var dbAdapterForFreqConv = Resolver.Resolve<IDBAdapterForFreqConv>();
            var dbAdapterForPortfolioSelection = Resolver.Resolve<IDBAdapterForPortfolioSelection>();
            // The migrator is built from this axis's current frequency converter and portfolio
            // settings, so it reflects the state at show time. It is passed to the view model
            // along with the portfolio selection adapter instance, which is also given to the view
            // model directly.
            var productMigrator = new FrequencyConverterProductMigrator(frequencyConverter, portfolioSettings, dbAdapter, dbAdapterForFreqConv, dbAdapterForPortfolioSelection);


            // Both IConfigInputBuilderFactory types are fully qualified because their two
            // namespaces are both imported and the bare name would be ambiguous. Unlike the
            // configuration module, the whole ISizerLogging service is passed rather than a named
            // logger. The repair controller is obtained through a cast to
            // IRepairConfigControllerFactory, which throws InvalidCastException if the resolved
            // factory does not implement it.
            var viewModel = new DimensioningViewModel(
                Resolver.Resolve<IChangeObserver>(),
                PopupService,
                Resolver.Resolve<IServiceBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>>(),
                Resolver.Resolve<IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>>(),
                Resolver.Resolve<ISS_DEV_GetDetails4Developer>(),
                _axis,
                Resolver.Resolve<ISizerDesktopGlobalization>(),
                Resolver.Resolve<IStatisticService>(),
                NavigationService,
                Resolver.Resolve<ISizerModuleNameResolver>(),
                Resolver.Resolve<IServiceBase<StartConfigurationInput, StartConfigurationResult>>(),
                Resolver.Resolve<IServiceBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>>(),
                Resolver.Resolve<ISS_GetImageId>(),
                Resolver.Resolve<IMotorData4ConverterDimensioningFactory>(),
                Resolver.Resolve<ISizerNavigator>(),
                Resolver.Resolve<IFreqConvDataFactory>(),
                Resolver.Resolve<IAxisDataForFCFactory>(),
                Resolver.Resolve<IUpdatedMotorBaseTypeProviderFactory>(),
                Resolver.Resolve<IDBAdapterForFreqConv>(),
                dbAdapterForPortfolioSelection,
                Resolver.Resolve<IConverterAppRequirementFactory>(),
                Resolver.Resolve<IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>>(),
                Resolver.Resolve<IDownloadableDatasheet>(),
                logArticleTextsEnabled,
                Resolver.Resolve<ISizerLogging>(),
                Resolver.Resolve<Shared.Converter.Infrastructure.Factories.Interfaces.IConfigInputBuilderFactory>(),
                Resolver.Resolve<Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory>(),
                Resolver.Resolve<IDimensioningSpecificationsFactory>(),
                rampUpController,
                Resolver.Resolve<IFeatureToggleState>(),
                Resolver.Resolve<ICuNewUpdateArticleControllerFactory>(),
                productMigrator, // effective new product migrator
                ((IRepairConfigControllerFactory)Resolver.Resolve<IRepairFreqConfConfigControllerFactory>()).Create(_axis),
                Resolver.Resolve<IPortfolioSelectionSettingsProviderFactory>()
            );

            // Initialize is called before returning, so the caller receives an initialized view
            // model.
            viewModel.Initialize();
            return viewModel;
        }
    }
}
