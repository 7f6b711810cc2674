/*
 * Reports an error for an ET200_S device of ProfiSafe failsafe type when a powermodule plugged in
 * its racks is not of an accepted kind. A module is accepted if it belongs to any group in a list
 * of electronic, failsafe PMD, contact-multiplier and PMX connection groups, or if it is both a
 * motor-starter and Standard. The first module that fails both tests is attached to the violation
 * as the involved object. The device and graph are then retracted and checking stops.
 */
using ArticleGroupId = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermoduleNotProfisafeRule : BaseDeviceRuleEt200S
    {
        public PowermoduleNotProfisafeRule() => this.RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {

            Device device = GetDevice(deviceGraph);
            // Without a device there is nothing to check.
            if (null == device)
            {
                return;
            }

            // Only devices whose FailsafeType equals ProfiSafe go on; the as cast turns a
            // non-string value into null instead of throwing.
            string failsafeType = device["FailsafeType"] as string;
            if (DeviceProperties.Values.FailsafeType.ProfiSafe != failsafeType)
            {
                return;
            }
            // Modules are gathered by the broad Powermodule group, and the loop then sorts them by
            // the more specific groups each one also carries.
            List<Module> modulesPlugged = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleGroupId.Powermodule, deviceGraph, ProductService).ToList();
            if (!modulesPlugged.Any())
            {
                // There is no powermodule at all so nothing to check.
                return;
            }

            // check if powermodules are allowed according to the failsafe type of the device:
            // they are not allowed.
            foreach (Module module in modulesPlugged)
            {
                // All group names of the module are loaded once, so each membership test below is
                // a list lookup.
                List<string> moduleAllArticleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                // One listed group is enough to accept the module, even if it also carries other
                // groups. For example, a module in both Powermodule and PowermodulePmdF2 is
                // skipped here.
                if (moduleAllArticleGroups.Contains(ArticleGroupId.PowermoduleElectronic) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdFprofisafe) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.ContactMultiplier) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdF1) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdF2) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdF3) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdF4) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdF5) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermodulePmdFX1) ||
                    moduleAllArticleGroups.Contains(ArticleGroupId.PowermoduleConnectionPmx))
               
                {
                    continue;
                }

                // A motor-starter powermodule passes only when it is also Standard; a
                // motor-starter without Standard falls through to the violation.
                if (moduleAllArticleGroups.Contains(ArticleGroupId.PowermoduleMotorstarter) && moduleAllArticleGroups.Contains(ArticleGroupId.Standard))
                {
                    continue;
                }
                // Reaching this point means the module matched no accepted group, so it is named
                // as the offending object.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { module }
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                // The return keeps it to one violation per call, even if several modules are
                // rejected.
                return;
            }
        }

        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
