/*
 * Base for warning rules about networks that carry an article with the fixed Mlfb "6GK1411-5AB10",
 * treated here as an IE/PB link. When() passes a predicate to IterateDevices that matches S7_1200,
 * S7_1500 and NetworkTransitions devices. Then() visits each graph network that has such an
 * article, collects the network's connected devices and asks the subclass's CheckRule which of
 * them fail. Result() records the outcome against every link device on that network. IsIoDevice
 * and IoControllerIsS71500 are helpers for subclasses, backed by the same SolutionGraph and
 * ProductService.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Networks.IoController
{
    public abstract class BaseIePbLinkRule : PureBaseDeviceRule
    {
        protected BaseIePbLinkRule()
        {
            RuleType = "Warning";
        }

        /// <summary>
        /// Subclass contract: return the devices of this network that break the rule, or an empty
        /// sequence if all are fine.
        /// </summary>
        protected abstract IEnumerable<Device> CheckRule(Network network, IList<Device> connectedDevices);

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(device => device.DeviceTypeId is "S7_1200" or "S7_1500" or "NetworkTransitions");
        }

        public override void Then()
        {
            base.Then();

            foreach (var network in SolutionGraph.GetIdentifiables<Network>().Where(HasIePbLink))
            {
                // Materialised so CheckRule can enumerate the devices as often as it needs.
                var connectedDevices = NetworkHelper.GetConnectedDevices(SolutionGraph, network).ToList();
                Result(network, CheckRule(network, connectedDevices));
            }
        }

        protected bool IsIoDevice(Device device)
        {
            return IoControllerHelper.IsIoDevice(SolutionGraph, ProductService, device);
        }

        protected bool IoControllerIsS71500(IEnumerable<Device> devices, Device device)
        {
            var ioController = IoControllerHelper.GetCurrentIoController(SolutionGraph, ProductService, device);

            // Casting to object makes this a reference null check that ignores any == overload on
            // Device.
            if ((object)ioController == null) return false;

            // True only when the controller is an S7_1500 and is also one of the given devices,
            // e.g. one connected to the same network.
            return ioController.DeviceTypeId == "S7_1500" && devices.Contains(ioController);
        }

        private bool HasIePbLink(Network network)
        {
            return NetworkHelper.GetConnectedArticles(SolutionGraph, network).Any(x => x.Mlfb == "6GK1411-5AB10");
        }

        private IEnumerable<Device> GetIePbLinks(Network network)
        {
            return NetworkHelper.GetConnectedArticles(SolutionGraph, network).Where(x => x.Mlfb == "6GK1411-5AB10").Select(x => x.GetDevice(SolutionGraph));
        }

        private void Result(Network network, IEnumerable<Device> failedDevices)
        {
            // Materialised once because the list is tested with Any and then copied into every
            // violation.
            var failedDevicesList = failedDevices.ToList();

            if (!failedDevicesList.Any())
            {
                // With no failures, each link device on the network gets its own conformity.
                Conformities.AddRange(GetIePbLinks(network).Select(iePbLink => new RuleConformity
                {
                    Object = iePbLink,
                    Rule = this
                }));
            }
            else
            {
                // Each link device gets a separate violation, but all of them list the same failed
                // devices.
                ConstraintViolations.AddRange(GetIePbLinks(network).Select(iePbLink =>
                    new RuleConstraintViolation(iePbLink, this)
                    {
                        InvolvedObjects = failedDevicesList.Cast<object>().ToArray()
                    }));
            }
        }
    }
}
