/*
 * Drives the constant-load configuration page. The constructor builds a ConstantLoadController and
 * hands it to the base class, which subscribes to its change events and forwards them to the
 * handler below. The same controller feeds the constant-load editor, and the gear-ratio view model
 * is built from the axis's load cycle. Each controller property change is mapped to a UI refresh:
 * curves, error flag, gearbox ratio, transmission, busy state or table units.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad;
using Desktop.Load.UI.Backend.LoadCharacteristic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.UI.Frontend.MechanicalSystems;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    public class ConstantLoadViewModel : LoadCycleViewModelBase
    {
        #region Fields

        /// <summary>
        /// The same instance as the base class's _controller, typed as the concrete controller so
        /// TableUnits can be read.
        /// </summary>
        private readonly Desktop.Load.UI.Backend.LoadCharacteristic.ConstantLoadController _constantLoadController;

        #endregion Fields

        #region Constructor

        public ConstantLoadViewModel(IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            IServiceBase<RecalculateConstantLoadInput, RecalculateConstantLoadResult> recalculateConstantLoad,
            IAxis axis, ISizerGlobalization globalization,
            ISizerNavigator sizerNavigator,
            IChangeObserver changeObserver,
            ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory) :

            base(axis, new ConstantLoadController(calculateDiscretizedLoad, calculateLoad, recalculateConstantLoad, axis, changeObserver, logger, loadDiscretizerFactory), sizerNavigator, SizerModule.ConstantLoadConfigure)
        {
            // The base constructor stored the controller created in the base call, so this cast
            // returns that same instance.
            _constantLoadController = _controller as ConstantLoadController;
            ConstantLoadEditor = new ConstantLoadEditorViewModel(_constantLoadController);
            
            // The return value of TryGetTransmission is ignored, so the transmission view model
            // gets whatever the out parameter holds when no transmission is found.
            var loadCycle = axis.GetLoadAdapter().GetLoadGroup().GetLoadCycle();
            loadCycle.TryGetTransmission(out var transmission);

            GearRatioViewModel = new TransmissionViewModel(loadCycle, transmission, globalization, changeObserver);
        }

        #endregion

        #region Properties

        public ConstantLoadEditorViewModel ConstantLoadEditor { get; }

        #endregion

        #region Methods

        protected override void _controller_ControllerChanged(object sender, string propertyName)
        {
            // nameof yields only the member name, for example "DiscretizedLoad", so each case
            // matches the plain property name the controller reports. Names not listed here are
            // ignored.
            switch (propertyName)
            {
                case nameof(_controller.DiscretizedLoad):
                    CreateDiscretizedLoadCurve(_controller.DiscretizedLoad);
                    break;

                case nameof(_controller.LoadCycle):
                    // The flag is set before the curve is built because CreateLoadCycleCurve
                    // leaves out the load-cycle series while ErrorVisible is true.
                    ErrorVisible = _controller.LoadCycle?.Load?.IsValid == false;
                    ConstantLoadEditor.LoadCycleDataChange();
                    CreateLoadCycleCurve(_controller.LoadCycle, _controller.GearboxRatio);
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
                case nameof(_constantLoadController.TableUnits):
                    ConstantLoadEditor.LoadUnits(_constantLoadController.TableUnits);
                    break;
            }
        }

        #endregion Methods
    }
}
