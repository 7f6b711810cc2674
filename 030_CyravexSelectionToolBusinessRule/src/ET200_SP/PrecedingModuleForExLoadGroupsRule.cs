/*
 * Checks that each ex load group of an ET200_SP device either directly follows another ex load
 * group or sits right after a slot holding a module from the PotModule or BaseUnitCover article
 * group. Devices without ex modules are skipped with no result. Otherwise the device gets one
 * conformity if every ex load group passes, or one error if any fails, after which the device is
 * retracted from the fact locator.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Calculation;
    using ArticleExtensions = Cyravex.Business.SelectionTool.Model.Extensions.ArticleExtensions;
    using SlotExtensions = Cyravex.Business.SelectionTool.Model.Extensions.SlotExtensions;

    public class PrecedingModuleForExLoadGroupsRule : BaseDeviceRuleEt200Sp
    {
        public PrecedingModuleForExLoadGroupsRule()
        {
            this.RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            base.OnDeviceSelected(device);

            var exModulesHelper = new ExModulesHelper(this.SolutionGraph, this.ProductService);
            if (!exModulesHelper.HasExModules(device))
            {
                return;
            }

            // Materialized as a list so IndexOf can locate each ex load group and look at the
            // group just before it.
            var loadGroups = exModulesHelper.GetLoadGroups(device).ToList();
            if (loadGroups.Where(exModulesHelper.IsExLoadGroup)
                          .All(exLoadGroup =>
                          {
                              // IndexOf finds the first equal entry. An ex load group at index 0
                              // always goes to the slot check below.
                              var loadGroupWithExIndex = loadGroups.IndexOf(exLoadGroup);
                              if (loadGroupWithExIndex > 0
                                  && exModulesHelper.IsExLoadGroup(loadGroups[loadGroupWithExIndex - 1]))
                              {
                                  return true;
                              }

                              // Walks from the group's first module to its incoming slot, then to
                              // the predecessor slot, and takes the first Module found there.
                              // First throws if the group has no modules.
                              var module = exLoadGroup.Modules.First()
                                                      .GetSlotIncoming(this.SolutionGraph)
                                                      .GetPredecessorSlot(this.SolutionGraph, true)
                                                      .GetArticlesAll(this.SolutionGraph, false).OfType<Module>()
                                                      .FirstOrDefault();

                              return null != module
                                     && (this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "PotModule")
                                         || this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "BaseUnitCover"));
                          }))
            {
                // Also reached when no load group is ex, since All is true for an empty sequence.
                this.Conformities.Add(new()
                {
                    Object = device,
                    Rule = this
                });
                return;
            }

            this.ConstraintViolations.Add(new()
            {
                Object = device,
                Rule = this
            });

            this.FactLocator.Retract(device);
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
