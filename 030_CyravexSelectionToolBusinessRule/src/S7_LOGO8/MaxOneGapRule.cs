using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that between the CPU and the last module there is maximum one gap.
    /// COM and LOGO modules may also be plugged within a gap.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// Modules of an LOGO device cannot have more than one gap in between.
    /// Between the CPU and the last digital module.
    /// </message>
    /// <message target="expert" xml:lang="en">
    /// Modules of an LOGO device cannot have more than one gap in between.
    /// </message>
    public class MaxOneGapRule : BaseDeviceRuleS7Logo8, IRuleConstraintViolationCorrection
    {
        /// <summary>
        /// The slot in which the logic module may be plugged.
        /// </summary>
        private const int CpuSlotPosition = 1;

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="MaxOneGapRule"/>.
        /// </summary>
        public MaxOneGapRule()
        {
            // Warning severity; the violation can be auto-corrected through Correct.
            RuleType = RuleTypes.Warning;
        }
        #endregion

        #region Protected methods

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }
            // Only the first rack of the device is inspected.
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            var gapCount = 0;
            var slots = rack.GetSlots(deviceGraph).ToList();
            Slot gapSlot = null;
            // Starts at index 1, so the entry at index 0 is never checked as a gap or as a filled
            // slot.
            for (var slotPosition = 1; slotPosition < slots.Count; slotPosition++)
            {
                var slot = slots[slotPosition];
                var articles = slot.GetArticlesAll(deviceGraph).Count();
                // A filled slot after more than one empty slot is rejected. For example
                // [x, CPU, empty, DM, empty, DM] fires at the last DM.
                if (articles > 0 && gapCount > 1)
                {
                    // The violation points at the most recent empty slot, which Correct then
                    // closes.
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Parent = device,
                        Object = gapSlot,
                        Rule = this
                    });
                    // Only the device is retracted, not the graph; the first violation found ends
                    // the scan.
                    FactLocator.Retract(device);
                    return;
                }

                if (articles == 0)
                {
                    // Trailing empty slots after the last module never fire because no filled slot
                    // follows them.
                    gapCount++;
                    gapSlot = slot;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns true if a device of type LOGO is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }

        /// <summary>
        /// Close gap automatically.
        /// </summary>
        /// <param name="violation">the violation that occurred.</param>
        public bool Correct(RuleConstraintViolation violation)
        {
            // Closing is delegated, with slot 1 as the anchor position for the logic module.
            return RuleHelper.CloseGap(violation, FactLocator, CpuSlotPosition);
        }

        #endregion
    }
}
