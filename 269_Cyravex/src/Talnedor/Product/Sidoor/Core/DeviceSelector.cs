/*
 * Gives callers the selected device and lets them select a slot by identifier; the solution graph
 * supplies the Slot object and the business state client records the choice.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sidoor.Core
{
        internal class DeviceSelector : IDeviceSelector
    {
        private readonly IStateMachineClientBusiness _businessState;
        private readonly ISolutionGraph _solutionGraph;

        public DeviceSelector(IStateMachineClientBusiness businessState, ISolutionGraph solutionGraph)
        {
            _businessState = businessState;
            _solutionGraph = solutionGraph;
        }

        public Device GetSelectedDevice() => _businessState.GetSelectedDevice();

        public void SetSelectedSlot(string slotId)
        {
            // First throws InvalidOperationException when no Slot edge has the given Id, so the
            // state client is never called without a slot.
            var selectedSlot = _solutionGraph.Edges
                .OfType<Slot>()
                .First(slot => slot.Id.Equals(slotId, StringComparison.InvariantCulture));

            _businessState.SelectSlot(selectedSlot);
        }
    }
}
