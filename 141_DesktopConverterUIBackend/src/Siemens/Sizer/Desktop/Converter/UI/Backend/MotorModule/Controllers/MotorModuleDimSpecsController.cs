/*
 * Keeps a motor module's dimensioning specs tied to the load group of its axis. The constructor
 * and each UpdateDimSpecs call re-read the load group from the axis's load adapter. When the group
 * id differs, the stored group is replaced and OnDimSpecsChanged is raised before the base refresh
 * runs. Initialize registers with the change observer for the axis id and a fixed set of
 * notification codes, then runs the base initialization.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using IMotorModule = Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IMotorModule;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class MotorModuleDimSpecsController : BaseDimSpecsController
    {
        private readonly IAxis _axis;

        /// <summary>
        /// The current local instance of the load group in context.
        /// </summary>
        protected ILoadGroup LoadGroup { get; set; }

        /// <summary>
        /// Notification codes that Initialize hands to the change observer for this axis.
        /// </summary>
        private readonly HashSet<int> _loadNotifications =
        [
            60000,
            60003
        ];

        public MotorModuleDimSpecsController(IChangeObserver changeObserver, IAxis axis) : base(changeObserver, axis.GetMotorModule())
        {
            _axis = axis;
            RefreshLoadGroup();
        }

        /// <inheritdoc />
        protected override void UpdateDimSpecs()
        {
            RefreshLoadGroup();

            base.UpdateDimSpecs();
        }

        private void RefreshLoadGroup()
        {
            var loadGroup = _axis.GetLoadAdapter()?.GetLoadGroup();

            // Groups are compared by id, not by reference, so a new instance with the same id is
            // not stored and raises no change; a null group on either side compares as a null id.
            if (LoadGroup?.Id != loadGroup?.Id)
            {
                LoadGroup = loadGroup;
                OnDimSpecsChanged();
            }
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            ChangeObserver.Register(this, _axis.Id, _loadNotifications);
            base.Initialize();
        }
    }
}
