/*
 * Renumbers the slot names of ET200_MP racks according to the communication type of the interface
 * module. When runs only after ChangeSlotCountByImAutoRule is done. It visits the ET200_MP
 * devices, where OnDeviceSelected records a RenameSlotInformation for each device with a Profinet
 * or Profibus interface module, and then marks itself done. Then unpacks each recorded entry,
 * renames the slots on the solution graph and refreshes that device's graph for later rules.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Cyravex.SelectionTool.Business.Rules.Base;

    public class RenameSlotsByImAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Only an interface module at this slot position leads to renaming; RenameSlots returns
        /// early for every other position.
        /// </summary>
        private const int InterfaceModuleSlotPositionInRack = 2;

        public RenameSlotsByImAutoRule()
        {
            this.RuleType = "Auto";
        }
        
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.IsDone<ChangeSlotCountByImAutoRule>())
            {
                return false;
            }

            // The result of IterateDevices is discarded, so When returns true even when no device
            // produced an entry, and Then loops over an empty set.
            IterateDevices(device => device.DeviceTypeId == "ET200_MP");
            // The done mark is set during When itself, whether or not any renaming follows in
            // Then.
            this.MarkAsDone<RenameSlotsByImAutoRule>();
            return true;
        }
        
        public override void Then()
        {
            base.Then();

            foreach (var (device, slot, communicationType) in this.GetWhenResultObjects<RenameSlotInformation>())
            {
                this.RenameSlots(this.SolutionGraph, device, slot, communicationType);
                this.UpdateDeviceGraphForOtherRules(device);
            }
        }

        protected override void OnDeviceSelected(Device device)
        {
            var interfaceModuleSlot = SolutionProductHelper.GetInterfaceModuleSlot(
                this.SolutionGraph,
                this.ProductService,
                device,
                out var firstInterfaceModule);

            if (firstInterfaceModule == null)
            {
                return;
            }

            // Profinet is tested first, so a module listed in both groups is treated as Profinet.
            // A module in neither group adds nothing.
            if (this.IsProfinet(firstInterfaceModule))
            {
                this.AddWhenResult(device, interfaceModuleSlot, "Profinet");
            }
            else if (this.IsProfibus(firstInterfaceModule))
            {
                this.AddWhenResult(device, interfaceModuleSlot, "Profibus");
            }
        }

        private void RenameSlots(
            ISolutionGraph deviceGraph,
            Device device,
            Slot imSlot,
            string communicationType)
        {
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (rack == null)
            {
                return;
            }

            // INFO: Für Interfacemodule in der Position != 2 sind die Slots statisch und können nicht umbenannt werden.
            if (imSlot.SlotPositionInRack != InterfaceModuleSlotPositionInRack)
            {
                return;
            }

            // Slots from the interface module's own position onward are renamed, including the
            // interface module slot, in the order GetSlots yields them.
            var rightSlots = rack
                .GetSlots(deviceGraph)
                .Where(slot => slot.SlotPositionInRack >= imSlot.SlotPositionInRack);

            switch (communicationType)
            {
                case "Profinet":
                    RenameSlotsProfinet(rightSlots);
                    return;
                case "Profibus":
                    RenameSlotsProfibus(rightSlots);
                    return;
                // Only the two strings passed by AddWhenResult in this class reach the switch; any
                // other value raises a RuleException.
                default:
                    throw new RuleException(
                        this,
                        "Unknown type of 'networkCommunicationType' (" + communicationType + ")");
            }
        }

        private static void RenameSlotsProfibus(IEnumerable<Slot> rightSlots)
        {
            // Profibus numbering starts at 2, so three slots from position 2 are named "2", "3"
            // and "4".
            var slotNumber = 2;
            foreach (var slot in rightSlots)
            {
                var name = slotNumber.ToString(CultureInfo.InvariantCulture);
                if (slot.Name != name)
                {
                    slot.Name = name;
                }

                slotNumber++;
            }
        }

        private static void RenameSlotsProfinet(IEnumerable<Slot> rightSlots)
        {
            // Profinet numbering starts at 1 because the counter is incremented before use, so the
            // same three slots become "1", "2" and "3".
            var slotNumber = 0;
            foreach (var slot in rightSlots)
            {
                slotNumber++;
                var name = slotNumber.ToString(CultureInfo.InvariantCulture);
                if (slot.Name != name)
                {
                    slot.Name = name;
                }
            }
        }

        private bool IsProfibus(Article article)
        {
            return this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Profibus");
        }

        private bool IsProfinet(Article article)
        {
            return this.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Profinet");
        }

        private void AddWhenResult(Device device, Slot imSlot, string communicationType)
        {
            this.WhenResults.Add(
                new RuleConstraint(
                    new RenameSlotInformation(device, imSlot, communicationType),
                    this));
        }

        /// <summary>
        /// A positional record, so Then can deconstruct each entry into device, slot and
        /// communication type.
        /// </summary>
        private record RenameSlotInformation(Device Device, Slot Slot, string CommunicationType);
    }
}
