/*
 * Raises an acknowledgeable info message for S7-1500 software controllers without a usable IPC
 * selection. A device is flagged when its stored ExistingIpc value is missing, empty, or names no
 * device in the global solution graph. OnDeviceSelected records each flagged (deviceGraph, device)
 * pair. Then turns each pair into one violation that uses the device as its parent, object and
 * only involved object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller
{
    public class IpcNotSetRule : BaseDeviceRule, IAcknowledgeableRule
    {
        private const string ExistingIpcOptionName = "SoftwareControllerConfigurator.MainPage.ExistingIpc";

        public IpcNotSetRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }

            // The fallback supplies an empty sequence when the device has no stored selections.
            // FirstOrDefault then yields a pair with a null Value, so the device gets flagged.
            var userSelections = UserSelectionPersistenceHelper.GetUserSelections(device, d => Enumerable.Empty<KeyValuePair<string, string>>());
            var existingIpcOption = userSelections.FirstOrDefault(item => item.Key == ExistingIpcOptionName);
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // An id that no longer resolves in the graph taken from FactLocator.ResolveGlobal
            // counts as not set, just like an empty value.
            if (!string.IsNullOrEmpty(existingIpcOption.Value) && solutionGraph.GetIdentifiable<Device>(existingIpcOption.Value) != null)
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            base.Then();
            foreach (var whenResult in GetWhenResultObjects<object[]>())
            {
                // Only the two-element arrays built in OnDeviceSelected are used: the graph at
                // index 0 and the device at index 1. Other shapes are skipped.
                if (whenResult.Length == 2)
                {
                    var deviceGraph = whenResult[0] as ISolutionGraph;
                    var device = whenResult[1] as Device;

                    if (deviceGraph != null && device != null)
                    {
                        this.ConstraintViolations.Add(new Rule.RuleConstraintViolation
                        {
                            Parent = device,
                            Object = device,
                            InvolvedObjects = new[] { device },
                            Rule = this
                        });
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1500_Software_Controller" == d.DeviceTypeId);
        }
    }
}
