/*
 * Gives an info for an ET200_SP device whose head module lacks multi hot-swapping while the slot
 * after it holds a module from one of four article groups. OnDeviceSelected gets the head module
 * and, through an out parameter, its slot. It checks the module's HotSwapping property, then the
 * successor slot's plugged module, and stops at the first condition that clears the device. Then
 * marks the rule done after the base work.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /**
     * Slots:
     * --> IM
     *      --> electronic module (this slot is a succcessor of IM slot)
     *
     * If electronic module has plugged into it but IM doesn't have multihotswapping, i.e. only single-hotswapping,
     * report an info.
     */
    public class MultiHotSwapNotSupportedRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public MultiHotSwapNotSupportedRule()
        {
            RuleType = "Info";
        }

        public override void Then()
        {
            base.Then();

            // MarkAsDone follows base.Then, so rules gated on IsDone for this type see it done
            // once it has fired.
            MarkAsDone<MultiHotSwapNotSupportedRule>();
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        /// <summary>
        /// Takes the first unplugged rack of the device and reads its slot number 1 as the IM slot.
        /// A null device, no rack or no such slot leave imSlot null and return null. An existing
        /// but empty slot sets imSlot and still returns null.
        /// </summary>
        public Module GetHeadModule(Device et200Sp, ISolutionGraph solutionGraph, out Slot imSlot)
        {
            Rack rack = et200Sp?.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
            imSlot = rack?.GetSlot(1, solutionGraph);
            return (null != imSlot)
                ? imSlot.PluggedModule(solutionGraph)
                : null;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            // imSlot is used only once a head module was found, so it is non-null whenever
            // HasSuccessorSlotElectronicModule reads it.
            Module headModule = GetHeadModule(device, deviceGraph, out Slot imSlot);

            if (null == headModule)
                return;

            if (SupportMultiHotSwapping(headModule))
                return;

            if (!HasSuccessorSlotElectronicModule(deviceGraph, imSlot))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }

        private bool SupportMultiHotSwapping(IArticle headModule)
        {
            ValueWithUnit hotSwapping = ProductService.GetArticlePropertyValue(headModule.Mlfb, "HotSwapping");
            // Only the exact text "Multi Hot-Swapping" passes. Any other value, including an empty
            // one, counts as single hot-swapping and lets the check go on.
            return "Multi Hot-Swapping" == hotSwapping.AsString();
        }

        private bool HasSuccessorSlotElectronicModule(ISolutionGraph solutionGraph, Slot imSlot)
        {
            // The electronic module is looked for only in the slot directly after the IM slot. A
            // missing successor slot or an empty one yields false and so no info.
            Slot electronicModuleSlot = imSlot.GetSuccessorSlot(solutionGraph);
            if (null == electronicModuleSlot)
                return false;

            Module pluggedModule = electronicModuleSlot.PluggedModule(solutionGraph);
            if (null == pluggedModule)
                return false;

            var articleGroupNames = ProductService.GetArticleGroupNames(pluggedModule.Mlfb).ToList();

            // Membership in any one of these four groups is enough. A module in none of them
            // raises no info even if the head module is single hot-swap.
            return articleGroupNames.Contains("ElectronicModule") ||
                   articleGroupNames.Contains("MotorStarter") ||
                   articleGroupNames.Contains("CommunicationModule") ||
                   articleGroupNames.Contains("PotModule");
        }
    }
}
