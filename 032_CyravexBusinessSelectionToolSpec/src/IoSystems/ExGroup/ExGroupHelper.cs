/*
 * Checks a slot's rack for a plugged module that counts as an Ex power module, meaning it belongs
 * to both the "ExModule" and the "Powermodule" article groups.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.ExGroup
{
    public static class ExGroupHelper
    {
        public static bool HasPrecedingExLoadGroup(Slot slotToInvestigate, IProductService productService, ISolutionGraph solutionGraph)
        {
            // Takes the first SlotPositionInRack slots in rack order and skips empty ones. For
            // example, position 3 inspects the first three ordered slots.
            return slotToInvestigate.GetRack(solutionGraph).GetOrderedSlots(solutionGraph)
                .Take(slotToInvestigate.SlotPositionInRack).Where(slot => slot.HasModule(solutionGraph))
                .Select(slot => slot.PluggedModule(solutionGraph)).Any(module => IsModuleExPowerModule(module, productService));
        }

        public static bool IsModuleExPowerModule(Module module, IProductService productService)
        {
            // A module must belong to both groups; either one alone is not enough.
            return productService.IsMemberOfArticleGroup(module.Mlfb, "ExModule")
                   && productService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");
        }
    }
}
