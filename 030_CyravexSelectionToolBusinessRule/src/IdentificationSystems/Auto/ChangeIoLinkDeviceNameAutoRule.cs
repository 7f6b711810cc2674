/*
 * Renames devices on the RFID systems side that hang off an IO-Link connection so their names
 * follow the port they occupy. OnDeviceSelected keeps only devices with a direct incoming
 * "IoLinkDevice" connection and stores their device graphs as when results. Then computes a name
 * for each of those devices from its IO-Link article (or its current name) and the port number. It
 * writes the name back and replaces the device subgraph only when the name really changes. It then
 * calls MarkAsDone with this rule's type, which AllAutoRulesCompletedRule checks for.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System;
using System.Linq;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto
{
    /// <summary>
    /// Changes IO_Link Device name
    /// </summary>
    public class ChangeIoLinkDeviceNameAutoRule : BaseDeviceAutoRule
    {
        public ChangeIoLinkDeviceNameAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // A device with no incoming IO-Link connection is never queued, so Then never looks at
            // it.
            if (ConnectionHelper.GetDirectIncomingConnections(SolutionGraph, device,
                conn => conn.ConnectionType == "IoLinkDevice").Any())
            {
                WhenResults.Add(new RuleConstraint(deviceGraph, this));
            }
        }

        public override void Then()
        {
            foreach (ISolutionGraph whenResult in GetWhenResultObjects<ISolutionGraph>())
            {
                // Get to device
                Device device = GetDevice(whenResult);

                // Get IO_Link connection
                Connection? ioLinkConnection = ConnectionHelper.GetDirectIncomingConnections(SolutionGraph, device,
                conn => conn.ConnectionType == "IoLinkDevice").FirstOrDefault();

                // The connection is looked up again because the graph may have changed since When
                // ran; if it is gone, the device is skipped and its name stays as it is.
                if (ioLinkConnection == null)
                {
                    continue;
                }

                // The port value is passed on plus one, so a port value of 2 from the helper
                // becomes 3 in the device name.
                int ioLinkPort = Cyravex.Business.SelectionTool.Specific.IoLink.IoLinkCommandAndRuleHelper.GetIoLinkPortFromConnection(ioLinkConnection);

                // The first ordered article that the product service lists as an "IoLink" device
                // type wins; if there is none, the device's own name is the base for the new name.
                Article? article =
                    device.GetArticlesAllWithOrderOnly<Article>(whenResult).FirstOrDefault(article => ProductService.IsMemberOfDeviceType(article.Mlfb, "IoLink"));

                string name = IoLinkCommandAndRuleHelper.CreateProperDeviceName(article == null
                    ? device.Name
                    : article.Mlfb, ioLinkPort + 1, ProductService, TextProvider);

                // The comparison ignores case, so a name that differs only in letter case counts
                // as already correct and the subgraph is not replaced.
                if (device.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Nothing to call
                    continue;
                }

                device.Name = name;
                // The subgraph is replaced only after the name was set, so the stored graph picks
                // up the new name.
                RuleHelper.ReplaceDeviceSubGraph(whenResult, device, this, SolutionGraph, FactLocator);
            }
            // Runs even when no device was renamed, so completion is signalled for an empty or
            // unchanged result too.
            MarkAsDone<ChangeIoLinkDeviceNameAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only devices whose type id is exactly "RfidSystems" are considered.
            return IterateDevices(d =>
            {
                return "RfidSystems" == d.DeviceTypeId;
            });
        }
    }
}
