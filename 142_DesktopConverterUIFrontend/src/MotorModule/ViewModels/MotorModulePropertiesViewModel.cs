using JetBrains.Annotations;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Properties screen for the motor module. It combines the sum state, the product articles with
    /// datasheet links, and the equipment information.
    /// </summary>
    public class MotorModulePropertiesViewModel : BasePropertiesViewModel
    {
        #region Constructor

        public MotorModulePropertiesViewModel(
            [NotNull] IChangeObserver changeObserver,
            [NotNull] IAxis axis,
            [NotNull] ISizerDesktopGlobalization globalization,
            [NotNull] ISizerNavigator sizerNavigator,
            [NotNull] IDownloadableDatasheet downloadableDatasheetLink)
            : base(axis, sizerNavigator, globalization, SizerModule.MotorModuleProperties)
        {
            // The base class also receives the axis, but this class keeps its own copy for the
            // controllers built below.
            _axis = axis;

            // Each child view model gets its own controller, subscribed through the same change
            // observer.
            var sumStateController = new MotorModuleSumStateController(changeObserver, _axis);
            SumStateViewModel = new MotorModuleSumStateViewModel(sumStateController, Globalization);

            var productArticlesController = new MotorModuleProductArticlesController(changeObserver, _axis);
            ProductArticlesViewModel = new MotorModuleProductArticlesViewModel(productArticlesController, downloadableDatasheetLink);

            // The motor module is read once at construction, so EquipmentInfoViewModel stays bound
            // to this instance even if the axis later holds another one.
            IMotorModule motorModule = _axis.GetMotorModule();
            EquipmentInfoViewModel = new EquipmentInfoViewModel(motorModule, changeObserver);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only the three child view models are initialized here; base.Initialize is not called.
        /// Deinitialize mirrors this order.
        /// </summary>
        public override void Initialize()
        {
            SumStateViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
            EquipmentInfoViewModel.Initialize();
        }

        public override void Deinitialize()
        {
            SumStateViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
            EquipmentInfoViewModel.Deinitialize();
        }

        #endregion

        #region Private Fields

        private readonly IAxis _axis;
        /// <summary>
        /// View model that provides information about the data source this data is coming from,
        /// the created date and the user. Extracted out of downloadable json format.
        /// This view model is only relevant if the data is coming from a json file.
        /// In the other cases (from cloud or local database) the provider is null and the ui elements are hidden.
        /// </summary>
        public EquipmentInfoViewModel EquipmentInfoViewModel { get; }

        #endregion
    }
}
