/*
 * Reports the current device and slot selection as results. Each enumeration yields exactly two
 * results, first for the device and then for the slot. Each one is either a selection result
 * wrapping the selected object or a no-selection result.
 */
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results
{
    public class GlobalResultFactory(IStateMachineClientBusiness stateMachineClientBusiness) : IStaticResultFactory
    {
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness = stateMachineClientBusiness;

        /// <summary>
        /// Runs lazily as an iterator, so the state machine client is asked for the selection each
        /// time the sequence is enumerated, not when the factory is built.
        /// </summary>
        public IEnumerable<IResult> Results()
        {
            var selectedDevice = _stateMachineClientBusiness.GetSelectedDevice();
            if (selectedDevice == null)
            {
                yield return new NoDeviceSelectionResult();
            }
            else
            {
                yield return new DeviceSelectionResult(new DeviceBusinessObject(selectedDevice));
            }

            var selectedSlot = _stateMachineClientBusiness.GetSelectedSlot();
            if (selectedSlot == null)
            {
                yield return new NoSlotSelectionResult();
            }
            else
            {
                yield return new SlotSelectionResult(new SlotBusinessObject(selectedSlot));
            }
        }
    }
}
