/*
 * Drives the editable load-cycle configuration page. The constructor builds a LoadCycleController
 * for the base class and creates a table editor and a gear-ratio view model that share the same
 * axis data. Controller change notifications update the name, table, curves, gearbox ratio,
 * transmission, busy state, editor limits and units. The error flag combines an invalid load with
 * validation errors in any table row.
 */
using System.Linq;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Load.UI.Backend.LoadCycle;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Frontend;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.UI.Frontend.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    public class LoadCycleViewModel : LoadCycleViewModelBase
    {
        #region Fields

        /// <summary>
        /// The base controller typed as LoadCycleController, for EditorMaxLimits and TableUnits.
        /// </summary>
        private readonly LoadCycleController _loadCycleController;
        private string _loadCycleName;

        #endregion Fields

        #region Constructor

        public LoadCycleViewModel(
            IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            IAxis axis, ISizerGlobalization globalization,
            ISizerNavigator sizerNavigator,
            IChangeObserver changeObserver,
            ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory) :

            base(axis, new LoadCycleController(calculateDiscretizedLoad, calculateLoad, axis, changeObserver, logger, loadDiscretizerFactory), sizerNavigator, SizerModule.LoadCycleConfigure)
        {
            _loadCycleController = _controller as LoadCycleController;

            var loadCycle = axis.GetLoadAdapter().GetLoadGroup().GetLoadCycle();
            loadCycle.TryGetTransmission(out var transmission);

            // The table editor works directly on the controller, so edits in the table reach the
            // same load cycle that drives the curves.
            LoadCycModel = new TableEditorViewModel(_loadCycleController, globalization);

            GearRatioViewModel = new TransmissionViewModel(loadCycle, transmission, globalization, changeObserver);
        }

        #endregion

        #region Properties

        public TableEditorViewModel LoadCycModel { get; }

        public string LoadCycleName
        {
            get => _loadCycleName;
            set => SetProperty(ref _loadCycleName, value);
        }

        #endregion

        #region Methods

        protected override void _controller_ControllerChanged(object sender, string propertyName)
        {
            switch (propertyName)
            {
                case nameof(_controller.DiscretizedLoad):
                    CreateDiscretizedLoadCurve(_controller.DiscretizedLoad);
                    break;

                case nameof(_controller.LoadCycle):
                    LoadCycleName = _controller.LoadCycle?.Load?.LoadName;
                    LoadCycModel.LoadCycleDataChange();
                    CreateLoadCycleCurve(_controller.LoadCycle, _controller.GearboxRatio);
                    // ErrorVisible is recomputed after the curve is built, so CreateLoadCycleCurve
                    // reads the value the flag held before this update.
                    ErrorVisible = ToggleErrorVisible();
                    break;

                case nameof(_controller.GearboxRatio):
                    GearBoxRatio = _controller.GearboxRatio;
                    CreateLoadCycleCurve(_controller.LoadCycle, _controller.GearboxRatio);
                    break;

                case nameof(_controller.Transmission):
                    var transmission = _controller.Transmission;
                    GearRatioViewModel.LoadTransmission(transmission);
                    break;

                case nameof(_controller.DiscretizationSearchServiceState):
                    SetProgressState(_controller.DiscretizationSearchServiceState);
                    break;

                case nameof(_loadCycleController.EditorMaxLimits):
                    // The maximum limits and units are passed on to the table editor whenever the
                    // controller reports them.
                    LoadCycModel.LoadMaxLimits(_loadCycleController.EditorMaxLimits);
                    break;

                case nameof(_loadCycleController.TableUnits):
                    LoadCycModel.LoadUnits(_loadCycleController.TableUnits);
                    break;
            }
        }

        /// <summary>
        /// The error flag is true when the load reports itself invalid or when any table row has
        /// errors. A load cycle without a Load counts as valid here, so only row errors can raise
        /// the flag.
        /// </summary>
        private bool ToggleErrorVisible()
        {
            var hasLoadError = _controller.LoadCycle?.Load?.IsValid == false;
            var hasModelError = LoadCycModel.LoadCycLoadData.Any(x => x.HasErrors);
            return hasLoadError || hasModelError;
        }

        #endregion Methods
    }
}
