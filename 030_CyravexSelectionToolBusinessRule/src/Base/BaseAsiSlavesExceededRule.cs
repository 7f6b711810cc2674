/*
 * Reports devices whose AsInterfaceMaster modules on unplugged racks have more than 31 distinct
 * slave articles, as an acknowledgeable info rule. The When step only stores the graph and the
 * device as a pair. Then unpacks each pair and walks the device's racks to find master modules by
 * device type and each master's first AsInterface network. It counts the distinct articles behind
 * that network's slave interfaces. The first master over the limit adds one violation for the
 * device, and processing jumps to the next pair.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseAsiSlavesExceededRule : PureBaseDeviceRule, IAcknowledgeableRule
{
    public BaseAsiSlavesExceededRule()
    {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        if (deviceGraph == null)
        {
            return;
        }

        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        // Then relies on index 0 holding the graph and index 1 the device.
        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
    }

    public override void Then()
    {
        base.Then();
        foreach (var whenResult in GetWhenResultObjects<object[]>())
        {
            if (whenResult[0] is not ISolutionGraph solutionGraph)
            {
                continue;
            }

            var device = whenResult[1] as Device;

            if (device == null)
            {
                continue;
            }

            // Racks come from GetArticlesUnplugged, and a device that has none is skipped.
            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(solutionGraph).ToList();

            if (!unpluggedRacks.Any())
            {
                continue;
            }

            foreach (var rack in unpluggedRacks)
            {
                var masterModules = rack.GetPluggedModules(solutionGraph)
                    .Where(module => ProductService.IsMemberOfDeviceType(module.Mlfb, "AsInterfaceMaster"));

                foreach (var masterModule in masterModules)
                {
                    var asiNetwork = masterModule.GetNetworks(SolutionGraph)
                        .FirstOrDefault(network => network.NetworkType == "AsInterface");

                    if (asiNetwork == null)
                    {
                        continue;
                    }

                    var interfaces = NetworkHelper.GetSlaveNetworkInterfaces(SolutionGraph, asiNetwork);
                    // Distinct merges several interfaces of one article into one slave; for
                    // example, 40 interfaces on 20 articles count as 20 and pass.
                    var asiSlaveModules = interfaces.Select(nInterface => NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, nInterface)).Distinct().ToList();

                    // Up to 31 slaves pass, and 32 or more produce the violation.
                    if (asiSlaveModules.Count <= 31)
                    {
                        continue;
                    }

                    // The device type id is the only involved object.
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        InvolvedObjects = new object[] { device.DeviceTypeId },
                        Rule = this,
                    });

                    // One violation per device is enough; processing continues with the next When
                    // result.
                    goto NextDevice;
                }
            }

            NextDevice:;
        }
    }
}
