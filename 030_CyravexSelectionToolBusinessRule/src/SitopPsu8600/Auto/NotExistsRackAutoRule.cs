using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.BaseRules;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.ValueObjects;
using Cyravex.Business.SelectionTool.Specific.SitopPsu8600;
using Microsoft.Practices.Unity;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto
{
    /// <summary>
    /// Checks if no rack exists for the chosen device.
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotExistsRackAutoRule"/> class.
        /// </summary>
        public NotExistsRackAutoRule() : base()
        {
            RuleType = RuleTypes.Auto;
        }
        #endregion
        #region methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        /// <summary>
        /// Will be executed when the When() method returned true.
        /// </summary>
        public override void Then()
        {
            base.Then();

            // New racks and slots are created in the global solution graph, then copied into each
            // device subgraph.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
                throw new NullReferenceException(nameof(solutionGraph));

            foreach (var resultObject in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(resultObject);
                // The rack list is materialised so the empty check and the loop see the same
                // racks.
                var racks = resultObject.GetRacks(device).ToList();

                // create rack
                if (!racks.Any())
                {
                    // no rack found
                    // create new rack and slots
                    var rack = Psu8600Helper.CreateRack(solutionGraph, device);
                    // Every rack gets 7 slots; CreateSlots returns true only when it actually
                    // added slots.
                    Psu8600Helper.CreateSlots(solutionGraph, rack, 7);

                    RuleHelper.ReplaceDeviceSubGraph(resultObject, device, this, solutionGraph, FactLocator);
                }
                else
                {
                    // Rack found - check whether slots exists
                    var changed = false;
                    foreach (var rack in racks)
                    {
                        if (Psu8600Helper.CreateSlots(solutionGraph, rack, 7))
                        {
                            changed = true;
                        }
                    }

                    // we need to replace the device subgraph if there has been slots added
                    if (changed)
                    {
                        RuleHelper.ReplaceDeviceSubGraph(resultObject, device, this, solutionGraph, FactLocator);
                    }
                }
            }

            // The passed fact is required by AllAutoRulesCompletedRule, which blocks all error
            // rules until it exists.
            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the business rule method Then() shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
        #endregion,
    }
}
