namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;

    using Rule;

    /// <summary>
    /// This is the base class for rules that checks whether a device has way too many racks
    /// </summary>
    public abstract class BaseRackCountExceededRule : PureBaseDeviceRule
    {
        /// <summary>
        /// When overridden in a derived rule, gets the maximal allowed rack count.
        /// </summary>
        protected abstract int MaxRackCount { get; }
        /// <summary>
        /// Called when a new device is selected.
        /// </summary>
        /// <param name="deviceGraph">The device graph.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Each graph is added to WhenResults without a check, and Then does the counting.
            this.WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        /// <summary>
        /// Execute rule code.
        /// </summary>
        public override void Then()
        {
            foreach (var input in this.GetWhenResultObjects<ISolutionGraph>())
            {
                var device = this.GetDevice(input);

                // Only unplugged racks are counted.
                var racks = device.GetArticlesUnplugged<Rack>(input).ToList();

                // The limit itself is allowed. For example, with MaxRackCount 4, four racks pass
                // and five raise a violation that reports the limit.
                if (racks.Count > MaxRackCount)
                    this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { MaxRackCount } });
            }
        }
    }
}
