// Added for the build: the constant-load editor's controller that 172's ConstantLoadViewModel and ConstantLoadEditorViewModel drive.
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.LoadCycle;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainServices.Helpers;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.Backend.LoadCharacteristic
{
    /// <summary>
    /// A load cycle controller whose cycle is one constant segment made from speed and power or torque: the value
    /// that was not entered is recalculated by the constant-load service, the cycle is built from the data and the
    /// additional inertia on the motor side, and data, cycle and significances are stored together.
    /// </summary>
    public class ConstantLoadController : LoadCycleBaseController
    {
        private readonly IServiceBase<RecalculateConstantLoadInput, RecalculateConstantLoadResult> _recalculateConstantLoad;

        public ConstantLoadController(
            IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            IServiceBase<RecalculateConstantLoadInput, RecalculateConstantLoadResult> recalculateConstantLoad,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory)
            : base(calculateDiscretizedLoad, calculateLoad, axis, changeObserver, logger, loadDiscretizerFactory)
        {
            _recalculateConstantLoad = recalculateConstantLoad;
        }

        public ConstantLoadData ConstantLoadData { get; set; }

        public ConstantLoadEditorSignificance TableSignificance { get; set; }

        public ConstantLoadEditorUnits TableUnits { get; set; }

        public double AdditionalInertiaMotorSide { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            OnTableUnitsChanged();
            ChangeObserver.Register(this, _loadCycle.Id, [(int)ESimNotifications.N_LoadCycleTableUnitsChanged]);
        }

        public void SaveTableUnits()
        {
            _loadCycle.SetConstantLoadEditorTableUnits(TableUnits);
        }

        /// <summary>Recalculates the value that was not entered and rebuilds the constant load cycle from the data.</summary>
        public void ConstantLoadDataChanged()
        {
            if (ConstantLoadData == null)
            {
                return;
            }

            var result = _recalculateConstantLoad.RequestSync(new RecalculateConstantLoadInput(ConstantLoadData.Clone()));
            if (result?.ConstantLoadData != null)
            {
                ConstantLoadData = result.ConstantLoadData;
            }

            LoadCycle = ConstantLoadHelpers.CalculateLoadCycleData(AdditionalInertiaMotorSide, ConstantLoadData);
            InvokeEvent(nameof(LoadCycle));
        }

        public override void SaveMechanicalSystem()
        {
            _loadCycle.SetConstantLoadEditorData(ConstantLoadData, LoadCycle ?? ConstantLoadHelpers.CalculateLoadCycleData(AdditionalInertiaMotorSide, ConstantLoadData ?? new ConstantLoadData()), TableSignificance);
        }

        public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            base.Notify(notifications);

            var ids = notifications.FirstOrDefault(n => n.ObjectId == _loadCycle.Id)?.GetNotificationIds();
            if (ids != null && ids.Contains((int)ESimNotifications.N_LoadCycleTableUnitsChanged))
            {
                OnTableUnitsChanged();
            }
        }

        /// <summary>Reads the constant-load data and significances with the cycle; the cycle's load holds the additional inertia.</summary>
        protected override void OnLoadCycleChanged()
        {
            if (_loadCycle.TryGetConstantLoadEditorData(out var data, out var loadCycle, out var significance))
            {
                ConstantLoadData = data;
                TableSignificance = significance;
                LoadCycle = loadCycle;
                AdditionalInertiaMotorSide = loadCycle?.Load?.AdditionalInertiaMotorSide ?? 0;
            }
            else
            {
                LoadCycle = _loadCycle.GetLoadCycleData();
            }

            InvokeEvent(nameof(LoadCycle));
        }

        private void OnTableUnitsChanged()
        {
            TableUnits = _loadCycle.GetConstantLoadEditorUnits();
            InvokeEvent(nameof(TableUnits));
        }
    }
}
