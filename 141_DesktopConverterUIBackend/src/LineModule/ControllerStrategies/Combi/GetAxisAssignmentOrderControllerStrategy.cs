/*
 * Builds the input for the axis assignment order search from the axes assigned to the DC link.
 * Until RaiseService is called, GetInputData returns only the order number, no line module data
 * and an empty axis map. RaiseService stores the order number, sets the run flag and raises
 * InputChanged. The flag is never cleared here, so every later call builds full input. For each
 * assigned axis id, GetInputData gathers general motor data, motor module data, a dimensioning
 * calculator and the slot type that the DC link's first line module holds for that axis.
 */
using Desktop.Common.UI.Backend.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Combi
{
    public class GetAxisAssignmentOrderControllerStrategy : IControllerStrategy<AxisAssignmentOrderInput, AxisAssignmentOrderResult>
    {
        private readonly IDCLink _dcLink;
        private readonly ILineModule _lineModule;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IMotorModuleDataFactory _motorModuleDataFactory;
        private readonly IConverterDimensioningCalculatorFactory _converterDimensioningCalculatorFactory;
        private readonly IMotorDataForLineModuleFactory _motorDataForLineModuleFactory;

        /// <summary>
        /// Set true only by RaiseService and never reset in this class.
        /// </summary>
        private bool _shouldRun;
        private string _orderNumber;

        private SearchServiceState _state;
        private AxisAssignmentOrderResult _result;

        public event EventHandler InputChanged;
        public event EventHandler StateChanged;
        public event EventHandler ResultChanged;

        public SearchServiceState State
        {
            get { return _state; }
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, new ControllerStrategyEventArgs(_state));
            }
        }
        public AxisAssignmentOrderResult Result
        {
            get { return _result; }
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public GetAxisAssignmentOrderControllerStrategy(IDCLink dcLink, ILineModuleDataFactory lineModuleDataFactory, IMotorModuleDataFactory motorModuleDataFactory,
            IConverterDimensioningCalculatorFactory converterDimensioningCalculatorFactory,
            IMotorDataForLineModuleFactory motorDataForLineModuleFactory)
        {
            _dcLink = dcLink;
            // Only the first line module of the DC link is used; it is null when the link has
            // none.
            _lineModule = dcLink.GetLineModules().FirstOrDefault();
            _lineModuleDataFactory = lineModuleDataFactory;
            _motorModuleDataFactory = motorModuleDataFactory;
            _converterDimensioningCalculatorFactory = converterDimensioningCalculatorFactory;
            _motorDataForLineModuleFactory = motorDataForLineModuleFactory;

            _shouldRun = false;
        }
        public void RegisterForEvents()
        {
        }

        public void UnregisterFromEvents()
        {
        }
        /// <summary>
        /// The order number is passed through exactly as RaiseService received it, and it is null
        /// before the first raise.
        /// </summary>
        public AxisAssignmentOrderInput GetInputData()
        {
            var axisInfos = new Dictionary<string, AxisAssignmentOrderInfo>();

            // Before the first raise the input carries a null order number and null line module
            // data, so no axis data is computed.
            if (!_shouldRun)
            {
                return new AxisAssignmentOrderInput(_orderNumber, null, axisInfos);
            }

            // Axis ids come from the DC link, while slot types come from the line module, so an id
            // can appear in the first without the second.
            var assignedAxisIds = _dcLink.GetAssignedAxes();

            var assignedAxes = _lineModule.GetAssignedAxes();

            var lineModuleData = _lineModuleDataFactory.GetLineModuleDataForSuitableSolutions();

            foreach (var axisId in assignedAxisIds)
            {
                var generalMotorModuleData = _motorDataForLineModuleFactory.GetMotorDataForLineModuleCombi(axisId);

                // The motor module data is requested with a null second argument.
                var motorModuleData = _motorModuleDataFactory.GetMotorModuleData(axisId, null);

                var converterDimensioningCalculator = _converterDimensioningCalculatorFactory.Create(axisId);

                // Axes that the line module has not placed in a slot are marked
                // CombiSlotType.UNKNOWN.
                var assignedAxis = assignedAxes.TryGetValue(axisId, out var slotType) ? slotType : CombiSlotType.UNKNOWN;

                var axisInfo = new AxisAssignmentOrderInfo(generalMotorModuleData, motorModuleData, converterDimensioningCalculator, assignedAxis);

                // Add throws if the DC link lists the same axis id twice.
                axisInfos.Add(axisId, axisInfo);
            }

            return new AxisAssignmentOrderInput(_orderNumber, lineModuleData, axisInfos);
        }
        /// <summary>
        /// Always Valid, so the search can run as soon as input changes; GetInputData itself
        /// decides through the run flag whether there is anything to compute.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Valid;
        }
        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }
        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(AxisAssignmentOrderResult result)
        {
            Result = result;
        }
        /// <summary>
        /// Example: RaiseService("X1") makes the next GetInputData return "X1" with line module
        /// data and one entry per assigned axis.
        /// </summary>
        public void RaiseService(string orderNumber)
        {
            _shouldRun = true;
            _orderNumber = orderNumber;

            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
