/*
 * Swaps the first article of an S7-1500 software controller for a catalog article with an IPC
 * package, once the user has chosen a compatible existing IPC. OnDeviceSelected admits only
 * devices that already have an article, the opposite of CreateArticleAutoRule. Then reads the
 * stored user selections for each admitted device and skips it unless the ExistingIpc,
 * DeliveryType and Type entries are present and ExistingIpc is non-empty. It also requires the
 * referenced IPC device to be one of two accepted types. The replacement article must match the
 * current article's failsafe group membership.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto
{
    public class SetIpcPackageMlfb : BaseSetUserSelectionsRule
    {
        private const string ExistingIpcOptionName = "SoftwareControllerConfigurator.MainPage.ExistingIpc";
        private const string TypeOptionName = "SoftwareControllerConfigurator.MainPage.Type";
        private const string DeliveryTypeOptionName = "SoftwareControllerConfigurator.MainPage.DeliveryType";
        private const string Failsafe = "Failsafe";

        public SetIpcPackageMlfb()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }
            if (!device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Any())
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        /// <summary>
        /// FirstOrDefault over KeyValuePair returns default (null key, null value) when no key
        /// matches, and comparing against default detects that absent case.
        /// </summary>
        private bool IsEmpty(KeyValuePair<string, string> value)
        {
            return value.Equals(default(KeyValuePair<string, string>));
        }

        public override void Then()
        {
            base.Then();
            // The when results are copied to a list before the loop, which then changes articles.
            var results = GetWhenResultObjects<object[]>().ToList();
            // Each recorded device is handled in turn.
            foreach (var result in results)
            {
            var deviceGraph = (ISolutionGraph)result[0];
            // The base handler is called here in Then with each recorded graph, because this
            // class's OnDeviceSelected override does not call it.
            base.OnDeviceSelected(deviceGraph);

            var device = (Device)result[1];
            var allUserSelections = GetUserSelections(device);
            var existingIpcOption = allUserSelections.FirstOrDefault(item => item.Key == ExistingIpcOptionName);
            var deliveryTypeOption = allUserSelections.FirstOrDefault(item => item.Key == DeliveryTypeOptionName);
            var typeOption = allUserSelections.FirstOrDefault(item => item.Key == TypeOptionName);

            // Only the presence of DeliveryType and Type is required; their values are not read
            // further.
            if (IsEmpty(existingIpcOption) || string.IsNullOrEmpty(existingIpcOption.Value) || IsEmpty(deliveryTypeOption) || IsEmpty(typeOption))
            {
                continue;
            }
            var softwareControllerModules = deviceGraph.GetArticles(device);
            // First() throws on an empty sequence. The device was admitted only after
            // GetArticlesAllWithOrderOnly found an article.
            Article firstSoftwareControllerModule = softwareControllerModules.First();
            Device ipcDevice = SolutionGraph.GetIdentifiable<Device>(existingIpcOption.Value);
            // The module counts as failsafe when any of its groups has "Failsafe" as its second
            // item.
            bool failsafe = ProductService.GetGroups(firstSoftwareControllerModule.Mlfb).Any(x => x.Item2 == Failsafe);

            if (ipcDevice == null || !IsCompatibleIpc(ipcDevice.DeviceTypeId))
            {
                continue;
            }

            //now select the ipc-MLFB
            var ipcArticle = ProductService
                            .GetArticlesForDeviceType("S7_1500_Software_Controller")
                            .FirstOrDefault(article =>
                            {
                                var withIpcPackageValue = ProductService.GetArticlePropertyValue(article, "WithIpcPackage");
                                // Picks the first catalog article whose WithIpcPackage value is
                                // truthy and whose failsafe membership equals the module's. For
                                // example, a failsafe module only takes a failsafe IPC-package
                                // article.
                                return withIpcPackageValue.IsTruthy() && 
                                       ProductService.GetGroups(article).Any(x => x.Item2 == Failsafe) == failsafe;
                            });


            if (!string.IsNullOrEmpty(ipcArticle)) 
            {
                // Only the Mlfb of the existing article is changed; no article is added or
                // removed. When no article matches, the current Mlfb stays.
                firstSoftwareControllerModule.Mlfb = ipcArticle;
            }
            }
        }

        public bool IsCompatibleIpc(string deviceType)
        {
            // Exactly two device type ids are accepted; any other IPC type leaves the device
            // unchanged.
            if (deviceType == "BoxIpc227E" || deviceType == "PanelIpc277E") 
            {
                return true;
            }
            return false;
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var result = IterateDevices(d => "S7_1500_Software_Controller" == d.DeviceTypeId);
            // Completion is marked whether or not a device matched, so the software completion
            // rule can find this rule's fact.
            MarkAsDone<SetIpcPackageMlfb>();
            return result;
        }
    }
}
