#region

using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetApplicationRequirements;
using Shared.Motor.Infrastructure.Interfaces.Factories;

#endregion

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Receives requirement requests from the UI and cascades the changes to deeper levels.
    /// </summary>
    public class RequirementsControllerStrategy : RequirementsControllerStrategyBase<
        GetApplicationRequirementsInput, GetApplicationRequirementsResult>
    {
        /// <summary>
        ///     Gets the read only load cycle.
        /// </summary>
        protected IReadOnlyLoadCycle ReadOnlyLoadCycle { get; private set; }

        /// <summary>
        ///     Gets the load data provider factory.
        /// </summary>
        public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

        /// <summary>
        ///     Gets the load distribution notifications.
        /// </summary>
        protected HashSet<int> _loadDistributionNotifications { get; } = new()
        {
            60600,
            60602,
            60601,
            60603,
            60604,
            60605,
            60606,
            60607
        };

        /// <summary>
        ///     Gets the load cycle notifications.
        /// </summary>
        protected HashSet<int> _loadCycleNotifications { get; } = new()
        {
            60200
            };

        /// <summary>
        ///     Initializes a new instance of the RequirementsControllerStrategy class.
        /// </summary>
        /// <param name="readOnlyAxis">The read only axis.</param>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="loadDataProviderFactory">The load data provider factory.</param>
        public RequirementsControllerStrategy(IReadOnlyAxis readOnlyAxis, IChangeObserver changeObserver,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory)
            : base(readOnlyAxis, changeObserver)
        {
            LoadDataProviderFactory = loadDataProviderFactory;
        }

        /// <summary>
        ///     Registers for load distribution events.
        /// </summary>
        protected override void RegisterForLoadDistributionEvents()
        {
            // Registration is keyed by the axis id and limited to the load distribution
            // notification ids listed above.
            ChangeObserver.Register(this, ReadOnlyAxis.Id, _loadDistributionNotifications);
        }

        /// <summary>
        ///     Unregisters from load distribution events.
        /// </summary>
        protected override void UnRegisterFromLoadDistributionEvents()
        {
            ChangeObserver.UnRegister(this, ReadOnlyAxis.Id);
        }

        /// <summary>
        ///     Registers for load cycle events.
        /// </summary>
        /// <param name="readOnlyLoadCycle">The read only load cycle.</param>
        protected override void RegisterForLoadCycleEvents(IReadOnlyLoadCycle readOnlyLoadCycle)
        {
            // Any earlier load cycle registration is dropped first, so a switch to another cycle
            // never leaves the old id registered; a null cycle therefore ends with no load cycle
            // registration at all.
            UnRegisterFromLoadCycleEvents();

            if (readOnlyLoadCycle == null)
            {
                return;
            }

            ReadOnlyLoadCycle = readOnlyLoadCycle;
            // Only the notification ids in the load cycle set are registered here, keyed by the
            // load cycle id and not by the axis id.
            ChangeObserver?.Register(this, ReadOnlyLoadCycle.Id, _loadCycleNotifications);
        }

        /// <summary>
        ///     Unregisters from load cycle events.
        /// </summary>
        protected override void UnRegisterFromLoadCycleEvents()
        {
            // Nothing is registered while no load cycle is stored, so the observer is not called
            // with an empty id.
            if (ReadOnlyLoadCycle == null)
            {
                return;
            }

            ChangeObserver.UnRegister(this, ReadOnlyLoadCycle.Id);
            // Clearing the field makes a second call a no-op and lets RegisterForLoadCycleEvents
            // start clean.
            ReadOnlyLoadCycle = null;
        }

        /// <summary>
        ///     Returns a filled in input class for the service call.
        /// </summary>
        /// <returns>A filled in input class for the service call.</returns>
        public override GetApplicationRequirementsInput GetInputData()
        {
            // The load data is built for the current axis id each time, so the input reflects the
            // axis state at call time rather than at construction.
            return new GetApplicationRequirementsInput(LoadDataProviderFactory.CreateForFindSuitables(ReadOnlyAxis.Id));
        }
    }
}
