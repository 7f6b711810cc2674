/*
 * Builds the configuration page for a spindle with load points by composing two child view models
 * over the same axis. The constructor walks the axis load adapter down to the spindle's mechanical
 * system. It wraps that system in a configuration controller, sharing the change observer with the
 * controller's calculation strategy and with both children. It hands the controller to the
 * mechanical model view model. The load characteristic editor is built from the same load adapter
 * and change observer. Initialize and Deinitialize only forward to the two children, mechanical
 * model first.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Desktop.Load.UI.Backend.Controller;

namespace Desktop.Load.UI.Frontend.SpindleWithLoadPoints.ViewModels
{
    public class SpindleWithLoadPointsConfigurationViewModel : NavigatableViewModelBase
    {
		private MechanicalModelViewModel? _mechanicalModelViewModel;
		/// <summary>
		/// Declared nullable, but the constructor always assigns it, which is why Initialize and
		/// Deinitialize call it without a null check.
		/// </summary>
		public MechanicalModelViewModel? MechanicalModelViewModel
		{
			get { return _mechanicalModelViewModel; }
			set { SetProperty(ref _mechanicalModelViewModel, value); }
		}


		private LoadCharacteristicEditorViewModel _loadCharacteristicEditorViewModel;
        public LoadCharacteristicEditorViewModel LoadCharacteristicEditorViewModel
        {
			get { return _loadCharacteristicEditorViewModel; }
			set { SetProperty(ref _loadCharacteristicEditorViewModel, value); }
		}


        public SpindleWithLoadPointsConfigurationViewModel(
            IAxis axis
			, ISizerGlobalization globalization
			, ISizerPluginPopUpService popupService
			, ISizerNavigator sizerNavigator
            , ISS_CalculateObjectData calculateObjectData
            , ISS_CalculateGeneralInertia calculateGeneralInertia
            , IChangeObserver changeObserver
            , ISizerLogger logger
            , IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory
            , IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> calculateMechanicalSystem)
            : base(axis, sizerNavigator, SizerModule.SpindleWithLoadPointsConfigure)
        {
            var mechanicalSystem = axis.GetLoadAdapter().GetLoadGroup().GetSpindleWithLoadPoints().GetMechanicalSystem();
            // The strategy and the controller receive the same change observer instance, and the
            // controller is bound to the mechanical system fetched above, so its calculations work
            // on this spindle's system.
            var mechanicalModelConfigurationController = new ConfigurationController(new CalculateMechanicalSystemControllerStrategy(axis.GetLoadAdapter(), mechanicalSystemCalculatorFactory, changeObserver), calculateMechanicalSystem, mechanicalSystem, changeObserver, logger);
            MechanicalModelViewModel = new MechanicalModelViewModel(mechanicalModelConfigurationController, mechanicalSystem, globalization, popupService, calculateObjectData, calculateGeneralInertia);
            LoadCharacteristicEditorViewModel = new LoadCharacteristicEditorViewModel(axis.GetLoadAdapter(), changeObserver, globalization);
        }

        /// <summary>
        /// Forwards to both children in a fixed order; Deinitialize uses the same order rather than
        /// reversing it.
        /// </summary>
        public override void Initialize()
        {
            MechanicalModelViewModel.Initialize();
            LoadCharacteristicEditorViewModel.Initialize();
        }

        public override void Deinitialize()
        {
            MechanicalModelViewModel.Deinitialize();
            LoadCharacteristicEditorViewModel.Deinitialize();
        }
    }
}
