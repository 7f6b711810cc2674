/*
 * Reports an error when a device with extension units contains an IPC article that does not
 * support control elements, yet control elements are plugged into racks or racks are left
 * unplugged. It can also correct that. When filters the device types. OnDeviceSelected queues each
 * device graph as a When result. Then checks each queued graph and records a violation whose
 * Parent and Object are the device. Correct reads that Parent back and removes the device's
 * control elements, their accessories and its unplugged racks from the whole SolutionGraph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class ControlElementsNotForIpcConfigurationRule : PureBaseDeviceRule, IRuleConstraintViolationCorrection
    {
        public ControlElementsNotForIpcConfigurationRule()
            : base()
        {
            RuleType = "Error";
        }

        public bool Correct(RuleConstraintViolation violation)
        {
            // Correct relies on Parent being a Device, as Then sets it. Any other Parent type
            // makes device null.
            if (violation == null)
                throw new Exception("violation is null");

            var device = violation.Parent as Device;
            // The search runs on SolutionGraph, the same graph the removals below act on.
            // Accessory articles go along with the control elements, although Then only tests the
            // ControlElement group.
            var deviceElements = device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).
                Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ControlElement") ||
                ProductService.IsMemberOfArticleGroup(article.Mlfb, "ControlElementsAccessory"));

            SolutionGraph.Remove(deviceElements);

            // Unplugged racks are removed only after the control elements have been taken out.
            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(SolutionGraph);

            SolutionGraph.Remove(unpluggedRacks);

            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                var devices = device.GetArticlesAllWithOrderOnly<Article>(deviceGraph, false).ToList();

                // Three cases report nothing: no ordered articles, no IPC article among them, or
                // an IPC that supports control elements for this device.
                if (!devices.Any()) continue;

                var ipcDevice = devices.FirstOrDefault(article => ProductService.IsIpc(article.Mlfb));

                if (ipcDevice == null) continue;

                var ipcMlfbSupportRow = IpcMlfbsForControlElementsHelper.DoesIpcSupportControlElements(ipcDevice.Mlfb, device);

                if (ipcMlfbSupportRow) continue;

                var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);
                var pluggedControlElements = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph);

                // One plugged ControlElement article or one unplugged rack is enough to report the
                // device.
                if (pluggedControlElements.Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ControlElement")) || unpluggedRacks.Any())
                {
                    var constraintViolation = new RuleConstraintViolation
                    {
                        Parent = device,
                        Object = device,
                        Rule = this
                    };

                    ConstraintViolations.Add(constraintViolation);
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
        }
    }
}
