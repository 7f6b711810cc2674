/*
 * Keeps the UI text id for the performance of the line module on a control unit's DC link, and
 * tells listeners when it may have changed. The DC link is found once in the constructor from the
 * line module id. Initialize registers for change code 90102 on the control unit and computes the
 * text id; each later notification recomputes it and then raises DevicePropertiesChanged.
 * Deinitialize drops every registration of this instance.
 */
namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Shared.CE.Infrastructure.Adapter.Interfaces;
    using Shared.CE.Infrastructure.Factories.Interfaces;
    using Shared.CE.Infrastructure.Globalization;
    using Shared.Common.DomainModel.Commons.ControlElectronics;
    using Shared.CE.DomainModel.Performances;
    using Shared.Common.Infrastructure.Commons;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Converter.Infrastructure.Factories.Interfaces;
    using Shared.DCLink.Infrastructure.Adapter.Interfaces;
    using Shared.Project.Infrastructure.Adapter.Interfaces;

    using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
    using Desktop.Common.Infrastructure.Commons.Observer;

    /// <summary>
    /// Controller for a line module's properties
    /// </summary>
    public sealed class LineModulePropertiesController : ILineModulePropertiesController, IChangeNotifiable
    {
        private readonly IReadonlyControlUnitAdapter _controlUnit;
        private readonly IReadOnlyDCLink _dcLink;
        private readonly IDCLinkForCuDataFactory _dcLinkDataForCu;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly LineModulePerformanceProvider _lmPerformanceProvider;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Null until a refresh finds line module data; a refresh that finds none keeps the
        /// previous value.
        /// </summary>
        public string PerformanceTextId { get; private set; }

        /// <summary>
        /// Event used for information that the line module's properties have changed.
        /// </summary>
        public event EventHandler DevicePropertiesChanged;

        private readonly HashSet<int> _controlUnitNotifications = new HashSet<int> { 90102 };

        public LineModulePropertiesController(
            IReadOnlyProject project,
            IChangeObserver changeObserver,
            IReadonlyControlUnitAdapter controlUnit,
            IDCLinkForCuDataFactory dcLinkDataForCu,
            ILineModuleDataFactory lineModuleDataFactory,
            string lineModuleId)
        {
            // Only the project is checked here because it is dereferenced at once; the other
            // arguments are stored as given.
            if (project is null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            _changeObserver = changeObserver;
            _controlUnit = controlUnit;
            // The DC link containing the given line module; its Id is used for every later
            // refresh.
            _dcLink = project.GetDCLinkByDevice(lineModuleId);
            _dcLinkDataForCu = dcLinkDataForCu;
            _lineModuleDataFactory = lineModuleDataFactory;
            _lmPerformanceProvider = new LineModulePerformanceProvider();
        }

        public void Initialize()
        {
            // Registers before the first refresh, so a change that lands during initialization
            // still triggers a notification.
            _changeObserver.Register(this, _controlUnit.Id, _controlUnitNotifications);
            RefreshController();
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
        }

        private void RefreshController()
        {
            // Only the first line module info for this DC link is used; any further entries are
            // ignored.
            var lineModuleData = _dcLinkDataForCu.GetLineModuleInfoForCU(_dcLink.Id, _lineModuleDataFactory).FirstOrDefault();

            if (lineModuleData == null)
            {
                // With no line module data, PerformanceTextId is left as it was.
                return;
            }

            // Available performance comes from type, construction type and frame size, then is
            // mapped to a UI text id.
            var performance = _lmPerformanceProvider.GetAvailable(lineModuleData.Type, lineModuleData.TypeOfConstruction, lineModuleData.FrameSize);
            PerformanceTextId = PerformanceMapper.GetUITextId(performance);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Refreshes before raising the event so handlers read the updated PerformanceTextId.
            RefreshController();
            DevicePropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        Type IChangeNotifiable.GetType() => GetType();
    }
}
