/*
 * Raises an error for a device when any plugged valve terminal is followed by a module without its
 * own infeed: another valve terminal, or a module holding a base unit whose "Einspeisung" value is
 * "Ohne". Any stops at the first such terminal, so a device gets at most one violation per
 * selection.
 */
namespace Cyravex.SelectionTool.Business.Rules.Base
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;
    using Rule;

    public abstract class ValveTerminalsNeedOwnLoadGroupsBaseRule : ValveTerminalBaseRule
    {
        public ValveTerminalsNeedOwnLoadGroupsBaseRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (device == null) return;

            if (!device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Where(IsValveTerminal).Any(HasInvalidSuccessor))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });

            FactLocator.Retract(device);
        }

        private bool HasInvalidSuccessor(Module module)
        {
            // The next slot is taken from the module's highest-positioned incoming slot, so a
            // module spanning several slots is judged by the slot right after its last one.
            var predecessorSlot =
                module.GetSlotsIncoming(SolutionGraph).MaxBy(s => s.SlotPositionInRack)
                .GetSuccessorSlot(SolutionGraph);

            if (predecessorSlot == null)
                return false;

            var predecessorModule = predecessorSlot.PluggedModule(SolutionGraph);

            return predecessorModule != null && HasNoInfeed(predecessorModule);
        }

        private bool HasNoInfeed(Module m)
        {
            return IsValveTerminal(m) || HasBaseUnitWithoutInfeed(m);
        }

        private bool HasBaseUnitWithoutInfeed(Article module)
        {
            return module.GetSubArticles<Article>(SolutionGraph, false).Any(IsBaseUnitWithoutInfeed);
        }

        private bool IsBaseUnitWithoutInfeed(Article article)
        {
            // The string match is an exact, case-sensitive comparison with "Ohne".
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit") && ProductService.GetArticlePropertyValue(article.Mlfb, "Einspeisung")
                .AsString(null, false) == "Ohne";
        }
    }
}
