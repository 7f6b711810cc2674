/*
 * Reports an error when any valve terminal plugged in a device's racks lacks a specific base unit
 * cover in the slot just before it. OnDeviceSelected, driven by IterateDevices from When, tests
 * every valve terminal. On failure it adds one violation and retracts the device and its graph. A
 * device with no valve terminals passes, since All holds on an empty sequence.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public sealed class ValveTerminalAfterBaseUnitCoverRule : BaseDeviceRuleEt200SpHa
    {
        public ValveTerminalAfterBaseUnitCoverRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (device == null) return;

            if (device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                .Where(IsValveTerminal)
                .All(IsPrecededByBaseUnitCover))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });

            FactLocator.Retract(device);
            RetractDeviceGraph(device);
        }

        private bool IsPrecededByBaseUnitCover(Module module)
        {
            // For a module occupying several slots, the lowest position is used, so the cover must
            // sit before its first slot.
            var successorSlotOrderedByPosition = module?.GetSlotsIncoming(SolutionGraph)
                .OrderBy(s => s.SlotPositionInRack).FirstOrDefault();

            var slotOfBaseUnitCover = successorSlotOrderedByPosition?.GetPredecessorSlot(SolutionGraph);
            
            return slotOfBaseUnitCover != null && IsBaseUnitCover(SolutionGraph.GetModule(slotOfBaseUnitCover));
        }

        private bool IsBaseUnitCover(Article article)
        {
            // Both the fixed article number and membership in the BaseUnitCover group must match.
            return article != null &&
                   article.Mlfb == "6ES7133-6CV15-1AM0" &&
                   ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnitCover");
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
