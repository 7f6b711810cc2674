/*
 * Reports an error for each rack of an S7_1200_G2 device whose slots 2 to 4 hold anything other
 * than a communication or signal module. For every unplugged rack, OnDeviceSelected walks the
 * ordered slots, looks up the plugged module and tests it with IsAllowedArticle. For example, a
 * CPU plugged into slot 3 is in neither group and triggers a violation.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class CmAndSmSlotsRule : BaseDeviceRuleS71200G2

    {
        /// <summary>
        /// Slots 2 to 4 inclusive form the range that IsInCmSmRange checks.
        /// </summary>
        private const int CmSmFirstSlot = 2;
        private const int CmSmLastSlot = 4;

        public CmAndSmSlotsRule() : base()
        {
            this.RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var deviceRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            foreach (var rack in deviceRacks)
            {
                var slotsInRack = rack.GetOrderedSlots(deviceGraph);

                // A rack passes when no slot in range holds a disallowed module, and empty slots
                // and slots outside 2 to 4 never fail it. Each failing rack adds its own violation
                // for the same device, so one device can be reported more than once.
                if (slotsInRack.Any(slot =>
                    {
                        if (!IsInCmSmRange(slot))
                        {
                            return false;
                        }

                        var module = slot.PluggedModule(deviceGraph);
                        if (null == module)
                        {
                            return false;
                        }

                        return !IsAllowedArticle(module);
                    }) == false)
                {
                    continue;
                }

                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        private bool IsAllowedArticle(Article article)
        {
            // The Article argument selects this class's private IsSignalModule overload, which
            // checks only the signal-module groups. A signal board is rejected even if it also
            // counts as a signal or communication module.
            return (IsSignalModule(article) || IsCommunicationModule(article)) && !IsSignalBoard(article);
        }

        private bool IsSignalBoard(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, groupName: "Signalboard");
        private bool IsSignalModule(Article article) => ArticleProperties.Values.ArticleGroup.SignalModules.Any(signalModuleGroup => ProductService.IsMemberOfArticleGroup(article.Mlfb, signalModuleGroup));
        private bool IsCommunicationModule(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, groupName: "CommunicationModule");
        private static bool IsInCmSmRange(Slot s)
        {
            int slotPositionInRack = s.SlotPositionInRack;
            return slotPositionInRack >= CmSmFirstSlot && slotPositionInRack <= CmSmLastSlot;
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == "S7_1200_G2");
        }
    }
}
