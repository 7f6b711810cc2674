/*
 * Extends the base load cycle controller with the editor's table units, maximum limits and
 * per-section significance. Each is loaded from the stored load cycle and written back on request.
 * Initialize runs the base setup, loads limits and units, and registers two more notification ids
 * that reload the limits or the units. Load cycle data and significance are read and stored as a
 * pair. After a load calculation, the significance values of the calculated cycle are copied into
 * the table significance, saved again, and the limits are reread.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Siemens.Sizer.Logging.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    public class LoadCycleController : LoadCycleBaseController, ILoadCycleController
    {
        public LoadCycleEditorMaxLimits? EditorMaxLimits { get; set; }

        public LoadCycleEditorTableUnits TableUnits { get; set; }

        public LoadCycleEditorSignificance TableSignificance { get; set; }

        /// <summary>
        /// A separate set from the base class's private set of the same name. These ids are
        /// registered in Initialize and routed only by HandleLoadCycleNotifications in this class.
        /// </summary>
        private readonly HashSet<int> _loadCycleNotifications = [60201, 60202];

        public LoadCycleController
            (IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory) :
            base(calculateDiscretizedLoad, calculateLoad, axis, changeObserver, logger, loadDiscretizerFactory)
        { }

        public override void Initialize()
        {
            // The base runs first. Because it calls the virtual OnLoadCycleChanged, the override
            // below already loads TableSignificance along with LoadCycle during base
            // initialization.
            base.Initialize();

            OnEditorMaxLimitsChanged();
            OnEditorTableUnitsChanged();

            // A second registration for the same load cycle Id, carrying this class's ids.
            ChangeObserver.Register(this, _loadCycle.Id, _loadCycleNotifications);
        }

        public override void Deinitialize()
        {
            base.Deinitialize();

            ChangeObserver.UnRegisterAll(this);
        }

        public void SaveTableUnits()
        {
            _loadCycle.SetLoadCycleEditorTableUnits(TableUnits);
        }

        public override void SaveMechanicalSystem()
        {
            // Significance is stored in the same call as the data. LoadCycle is assumed to be set
            // when this runs.
            _loadCycle.SetLoadCycleDataAndSignificance(LoadCycle!, TableSignificance);
        }

        public void SaveMechanicsEditorLimits()
        {
            _loadCycle.SetLoadCycleEditorMaxLimitsAndSignificance(EditorMaxLimits!, TableSignificance);
        }

        public override void CallCalculateLoadService(LoadCycleData input)
        {
            base.CallCalculateLoadService(input);
            // Runs after the base call, which has already saved the old TableSignificance through
            // SaveMechanicalSystem; the copied values are stored by the save that follows.
            FillUpTableSignificance();
            SaveMechanicalSystem();
            // Limits are reread after the second save and published only when present. A null
            // result leaves the previous EditorMaxLimits in place.
            var limits = _loadCycle.GetLoadCycleEditorMaxLimits();
            if (limits is not null)
            {
                EditorMaxLimits = limits;

                InvokeEvent(nameof(EditorMaxLimits));
            }
        }

        public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Both levels handle the same batch, so one container holding base and editor ids
            // triggers reloads in each.
            base.Notify(notifications);

            HandleLoadCycleNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _loadCycle.Id));
        }

        private void HandleLoadCycleNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
            {
                return;
            }

            Notification? editorMaxLimitsChanged =
                occurredNotifications.GetNotifications().FirstOrDefault(notification =>
                    notification.NotificationId == 60201);
            Notification? editorTableUnitsChanged =
                occurredNotifications.GetNotifications().FirstOrDefault(notification =>
                    notification.NotificationId == 60202);

            if (editorMaxLimitsChanged is not null)
            {
                OnEditorMaxLimitsChanged();
            }

            if (editorTableUnitsChanged is not null)
            {
                OnEditorTableUnitsChanged();
            }
        }

        protected override void OnLoadCycleChanged()
        {
            // Data and significance come from one call. When the call fails, only LoadCycle is
            // cleared, and TableSignificance keeps its previous value.
            if (_loadCycle.TryGetLoadCycleAndSignificance(out LoadCycleData? data, out LoadCycleEditorSignificance? significance))
            {
                LoadCycle = data;
                TableSignificance = significance;
                InvokeEvent(nameof(LoadCycle));
            }
            else
            {
                LoadCycle = null!;
                InvokeEvent(nameof(LoadCycle));
            }
        }

        /// <summary>
        /// A missing value is published as null; the previous units are not kept.
        /// </summary>
        private void OnEditorTableUnitsChanged()
        {
            LoadCycleEditorTableUnits? tableUnits = _loadCycle.GetLoadCycleEditorTableUnits();

            if (tableUnits is not null)
            {
                TableUnits = tableUnits;
                InvokeEvent(nameof(TableUnits));
            }
            else
            {
                TableUnits = null!;
                InvokeEvent(nameof(TableUnits));
            }
        }

        /// <summary>
        /// Follows the same pattern as the units: a missing value replaces the limits with null and
        /// is still published.
        /// </summary>
        private void OnEditorMaxLimitsChanged()
        {
            LoadCycleEditorMaxLimits? editorMaxLimits = _loadCycle.GetLoadCycleEditorMaxLimits();

            if (editorMaxLimits is not null)
            {
                EditorMaxLimits = editorMaxLimits;
                InvokeEvent(nameof(EditorMaxLimits));
            }
            else
            {
                EditorMaxLimits = null!;
                InvokeEvent(nameof(EditorMaxLimits));
            }
        }

        /// <summary>
        /// Copies seven significance fields per section by position, from the calculated load's
        /// Significances into TableSignificance.SectionSignificance. Example: with three load
        /// significances, table sections 0 to 2 receive the values. A null entry on either side, or
        /// a null TableSignificance, skips that index.
        /// </summary>
        private void FillUpTableSignificance()
        {
            if (LoadCycle?.Load?.Significances == null)
                return;

            // The loop bound is the load's significance count, and the table's list is indexed
            // with the same positions.
            for (int index = 0; index < LoadCycle.Load.Significances.Count; index++)
            {
                var significance = LoadCycle?.Load?.Significances[index];
                var destination = TableSignificance?.SectionSignificance[index];

                if (destination is not null && significance is not null)
                {
                    destination.DurationSignificance = significance.DurationSignificance;
                    destination.EndAccelerationSignificance = significance.EndAccelerationSignificance;
                    destination.EndSpeedSignificance = significance.EndSpeedSignificance;
                    destination.EndTorqueSignificance = significance.EndTorqueSignificance;
                    destination.MassInertiaSignificance = significance.MassInertiaSignificance;
                    destination.StartAccelerationSignificance = significance.StartAccelerationSignificance;
                    destination.StartTorqueSignificance = significance.StartTorqueSignificance;
                }
            }
        }
    }
}
