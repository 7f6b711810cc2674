/*
 * For each rack of an ET200BL device, finds an empty slot that is followed by an occupied one and
 * reports at most one gap result per rack.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Rules
{
    internal sealed class GapBetweenModuleRule : IRule<IEt200BlDevice>
    {
        public IEnumerable<IResult> Execute(IEt200BlDevice device)
        {
            foreach (var rack in device.Racks)
            {
                var gaps = 0;
                var sl = rack.Slots.OrderBy(s => s.SlotPositionInRack).ToList();
                ISlot slotWithPluggedModule = null;
                // The loop starts at index 1, so the lowest slot is never checked. With slots at
                // positions 0 to 3 that are filled, filled, empty and filled, index 2 is counted
                // and remembered, index 3 yields a result naming slot 2, and the loop then moves
                // to the next rack. Trailing empty slots yield nothing.
                for (var i = 1; i < sl.Count; i++)
                {
                    var moduleCountOnSlot = sl[i].Modules.Count();
                    if (moduleCountOnSlot > 0 && gaps > 0)
                    {
                        yield return new GapBetweenModulesResult(device, slotWithPluggedModule);
                        break;
                    }

                    if (moduleCountOnSlot == 0)
                    {
                        gaps += 1;
                        slotWithPluggedModule = sl[i];
                    }
                }
            }
        }
    }
}
