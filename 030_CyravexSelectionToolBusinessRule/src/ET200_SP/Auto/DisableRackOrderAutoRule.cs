using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// Diese Regel setzt die IsOrder Eigenschaft in der Klasse Rack auf false
    /// wenn min 1 Rack vom Typ Extension eingesteckt ist und das Rack IsOrder auf true gesetzt hat.
    /// </summary>
    public class DisableRackOrderAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Collects extension racks that are still set to be ordered, so that they stop being
        /// ordered separately.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null)
            {
                return; // Exit early if function fails or solutionGraph is null
            }
            
            var solutionGraph = GetDevice(deviceGraph);
            if (solutionGraph == null)
            {
                return; // Exit early if function fails or solutionGraph is null
            }
            
            // Get all pluggable (not bridged) Racks that are Order and of Type 'Extension'
            var pluggableRacks = solutionGraph.GetArticlesUnplugged<Rack>(deviceGraph)
                .Where(rack => rack.RackType == "Extension")
                .Where(rack => rack.IsOrder)
                .ToList();
            
            // If no rack was found, we exit early
            if (pluggableRacks.Count == 0)
            {
                // A device with no such rack adds no constraint, and Then still inserts the pass
                // fact.
                return; // Exit early if function fails
            }
            
            // adding the found racks to the when results for replacing
            WhenResults.Add(new RuleConstraint(new object[]
            {
                deviceGraph,
                solutionGraph,
                pluggableRacks
            }, this));
        }

        public override void Then()
        {
            base.Then();
            
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            // Replace device subgraph for each device where access part changed
            foreach (var whenResult in GetWhenResultObjects<object[]>())
            {
                // Results that do not have the three-item shape of deviceGraph, Device and rack
                // list are skipped.
                if (whenResult.Length != 3)
                {
                    continue; // Skip invalid results
                }
                if (whenResult[0] is not ISolutionGraph deviceGraph)
                {
                    continue;
                }
                
                if (whenResult[1] is not Device device)
                {
                    continue;
                }

                if (whenResult[2] is not IList<Rack> pluggableRacks)
                {
                    continue;
                }

                foreach (var rack in pluggableRacks)
                {
                    // After this step the racks no longer match the IsOrder filter, so a later run
                    // finds nothing to change.
                    rack.IsOrder = false;
                }
                
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, base.FactLocator);
            }
            
            // The pass fact is inserted even if no rack changed, which lets the completion rule
            // proceed.
            FactLocator.Insert(new RulePassedFact<DisableRackOrderAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
