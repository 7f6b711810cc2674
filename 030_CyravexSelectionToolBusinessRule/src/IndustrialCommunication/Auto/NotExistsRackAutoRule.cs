/*
 * Gives each network transition device at least one rack. When accepts every industrial
 * communication device type, and OnDeviceSelected queues each selected device graph without any
 * condition. Then filters the queue down to "NetworkTransitions" devices and creates a rack for
 * each one that has none. It replaces the device subgraph only for those. It then records a
 * rack-exists fact and a passed fact.
 */
using Cyravex.Business;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto
{
    /// <summary>
    /// check if rack exists
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d =>
            {
                // The type list is taken from GetAll on every call.
                return DeviceTypes.IndustrialCommunication.GetAll().Contains(d.DeviceTypeId);
            });
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new NullReferenceException("solutionGraph");
            }

            // Other industrial communication types are queued too but skipped here, so they are
            // never given a rack.
            foreach (ISolutionGraph whenResult in GetWhenResultObjects<ISolutionGraph>())
            {
                Device device = GetDevice(whenResult);
                if ("NetworkTransitions" == device.DeviceTypeId)
                {
                    List<Rack> racks = whenResult.GetRacks(device).ToList();
                    // A device that already has any rack is left unchanged, so repeated runs add
                    // no extra racks.
                    if (!racks.Any())
                    {
                        // The rack is created in the global graph with the argument 1, before the
                        // device subgraph is replaced so the new rack is included.
                        racks.Add(Cyravex.Business.SelectionTool.Specific.IndustrialCommunication.Helper.CreateNewRack(solutionGraph, device, 1));
                        RuleHelper.ReplaceDeviceSubGraph(whenResult, device,
                            this,
                            solutionGraph,
                            FactLocator
                            );
                    }
                }
            }
            // Both facts are inserted whether or not any rack was created.
            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Every device that reaches OnDeviceSelected is queued; the filtering by device type
            // happens later in Then.
            WhenResults.Add(
                new RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                }
            );
        }
    }
}
