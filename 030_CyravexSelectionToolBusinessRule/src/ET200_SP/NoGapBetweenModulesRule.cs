/*
 * Reports each gap between modules of an ET200_SP device as a warning, and can close such a gap on
 * request. When a device is selected, NoGapBetweenModulesHelper finds the gaps. Correct uses a new
 * helper on one of the violations this rule recorded.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;
    using Cyravex.Shared.FeatureFlag;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Features;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

    [SlotDependency]
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200Sp, IRuleConstraintViolationCorrection
    {
        public NoGapBetweenModulesRule()
        {
            this.RuleType = "Warning";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            var noGapHelper = new NoGapBetweenModulesHelper();
            // Each result pairs an empty slot with a slot. The empty slot becomes the violation's
            // object so that Correct can get it back.
            foreach (NoGapBetweenModulesResult noGapViolation in noGapHelper.GetNoGapBetweenModulesConstraintResults(deviceGraph, device))
            {
                // The mode check runs inside the loop, so the exception is thrown only when at
                // least one gap exists, and before any violation is added.
                if (FeatureFlags.Service.GetMode(SimulateRuleErrorFeature.Instance) == SimulateRuleErrorFeature.EnabledMode)
                {
                    throw new RuleException(this, "Only for test purpose. Deactivate FeatureFlag to remove this exception");
                }

                this.ConstraintViolations.Add(new()
                {
                    Parent = device,
                    Object = noGapViolation.EmptySlot,
                    Rule = this,
                    InvolvedObjects = [noGapViolation.Slot]
                });
            }
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        /// <inheritdoc />
        public bool Correct(RuleConstraintViolation violation)
        {
            if (null == violation)
            {
                return false;
            }

            // Violations from this rule carry the empty slot as Object; any other object makes
            // Correct return false without changing anything.
            Slot emptySlot = violation.Object as Slot;
            if (null == emptySlot)
            {
                return false;
            }

            // Closing the gap works on the globally resolved graph, not on the device graph that
            // was passed in at selection time.
            ISolutionGraph solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();
            var noGapHelper = new NoGapBetweenModulesHelper();
            return noGapHelper.CloseGap(emptySlot, solutionGraph, this.ProductService);
        }
    }
}
