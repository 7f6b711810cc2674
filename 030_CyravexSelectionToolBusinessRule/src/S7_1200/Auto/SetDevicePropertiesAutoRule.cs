using System.Linq;

using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    /// <summary>
    /// Weist dem Device die Standard-Eigenschaften zu.
    /// </summary>
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public SetDevicePropertiesAutoRule() : base()
        {
            this.RuleType = "Auto";
        }
        #endregion // Constructors

        #region Overrides of BaseDeviceRule

        /// <summary>
        /// Das Device wurde gefunden, hier wird der Device-Graph als Ergebnis gemerkt
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            this.WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        #endregion

        public override void Then()
        {
            base.Then();

            // Results are ISolutionGraph objects; each is treated as the graph holding the device.
            foreach (IGraph deviceGraph in this.GetWhenResultObjects<ISolutionGraph>())
            {
                if (null == deviceGraph)
                {
                    continue;
                }

                // The device is the first root node of type Device; a graph without one aborts the
                // rule.
                Device device = deviceGraph.GetRootNodesOfType<Device>().FirstOrDefault();

                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(ProductService, device);
            }

            this.FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
        }

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Das Device im Netzwerk ist die Steuerung!
            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
