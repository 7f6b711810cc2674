/*
 * Flags ship-building devices whose motor starter modules have no accessory from the
 * "AdditionalMounting" article group, and can correct the finding by attaching one such accessory
 * to each affected module. OnDeviceSelected reads the device's "ShipBuilding" property. It
 * collects the ordered motor starter modules that lack the mounting and records one violation
 * whose InvolvedObjects are exactly those modules. Correct later resolves the global solution
 * graph and adds a new "3RK1908-1EA00-1BP0" accessory to each involved module, so it depends on
 * InvolvedObjects holding only Module instances.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Rule;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Rule to check that a motorstarter, which needs additional mounting (3RK1908-1EA00-1BP0), has this additional mounting.
    /// </summary>
    public abstract class BaseMotorstarterShipBuildingInstallationRule : BaseDeviceRule, IAcknowledgeableRule, IRuleConstraintViolationCorrection
    {
        protected BaseMotorstarterShipBuildingInstallationRule() => RuleType = "Info";

        public bool Correct(RuleConstraintViolation violation)
        {
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            // Cast<Module> throws if an involved object is not a Module; violations raised by
            // OnDeviceSelected hold only modules.
            foreach (var module in violation.InvolvedObjects.Cast<Module>())
            {
                // A separate accessory is created per module, so no two modules share one
                // instance.
                var accessory = SolutionFactory.CreateAccessory("3RK1908-1EA00-1BP0");

                solutionGraph.AddAccessory(module, accessory);
            }

            // Success is reported unconditionally once every involved module has had its accessory
            // added.
            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // If the device is not for ship building, we can stop here as we do not need to check for motor starters
            if (!IsForShipBuilding(device))
                return;

            // Search all module where we need more Mounting
            var motorStarterThatNeedAdditionalMounting = GetMotorStartersThatNeedAdditionalMounting(deviceGraph, device).ToList();
            // At most one violation is raised per device, listing every affected module rather
            // than one violation per module.
            if (motorStarterThatNeedAdditionalMounting.Any())
            {
                ConstraintViolations.Add(
                    new RuleConstraintViolation
                    {
                        Object           = device,
                        Rule             = this,
                        InvolvedObjects  = motorStarterThatNeedAdditionalMounting.Cast<object>().ToArray(),
                    });
            }
        }

        private IEnumerable<Module> GetMotorStarterModules(ISolutionGraph deviceGraph, Device device)
        {
            return device.GetArticlesAllWithOrderOnly<Module>(deviceGraph)
                  .Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "MotorStarter"));
        }

        private IEnumerable<Module> GetMotorStartersThatNeedAdditionalMounting(ISolutionGraph deviceGraph, Device device)
        {
            return GetMotorStarterModules(deviceGraph, device)
                .Where(module => !MotorstarterHasAlreadyAdditionalMounting(deviceGraph, module));
        }

        private static bool IsForShipBuilding(Device device)
        {
            // A null device or a missing or non-string property gives null, which yields false.
            // Any other non-empty value except the exact string "False" counts as ship building.
            // The comparison is case-sensitive, so "True" and "false" both return true.
            var shipBuilding = device?["ShipBuilding"] as string;
            if (string.IsNullOrEmpty(shipBuilding))
                return false;

            return shipBuilding != bool.FalseString;
        }

        private bool MotorstarterHasAlreadyAdditionalMounting(ISolutionGraph solutionGraph, Module motorStarterModule)
        {
            // Any accessory in the "AdditionalMounting" group satisfies the check, not only the
            // article that Correct adds.
            return solutionGraph.GetAccessories(motorStarterModule)
                                .Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "AdditionalMounting"));
        }
    }
}
