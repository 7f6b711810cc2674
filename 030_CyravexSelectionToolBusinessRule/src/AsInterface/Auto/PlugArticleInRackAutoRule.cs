/*
 * For an AsInterface device whose first unplugged rack holds no module yet, it plugs the first
 * unplugged module into the first slot from GetSlots(deviceGraph, false). If the slot then reports
 * a plugged module, it replaces the device subgraph. This work is done in OnDeviceSelected, and
 * Then only marks the rule done. When refuses to run until NotExistsRackAutoRule is done, so the
 * rack step comes first.
 */
namespace Cyravex.SelectionTool.Business.Rules.AsInterface.Auto
{
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using System.Linq;

    public class PlugArticleInRackAutoRule : BaseDeviceAutoRule
    {
        public PlugArticleInRackAutoRule()
        {
            this.RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            // A graph without a resolvable device is skipped.
            if (device == null)
            {
                return;
            }

            // Rack ermitteln
            var rackList = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            // Without an unplugged rack there is nothing to plug into.
            if (!rackList.Any())
            {
                return;
            }

            // Only the first rack is considered; any further racks are ignored.
            var rack = rackList.FirstOrDefault();

            // Wenn bereits ein Modul im Rack ist, dann brechen wir hier ab
            if (rack.GetPluggedModules(deviceGraph).Any())
            {
                return;
            }

            // Module ermitteln
            var moduleList = device.GetArticlesUnplugged<Module>(deviceGraph).ToList();
            if (!moduleList.Any())
            {
                return;
            }

            // Only one module is plugged per device, even when several are unplugged.
            var modul = moduleList.FirstOrDefault();

            // Alle freien Slots im Rack ermitteln
            var slotList = rack.GetSlots(deviceGraph, false);
            if (!slotList.Any())
            {
                return;
            }

            var slot = slotList.FirstOrDefault();

            // Das Modul einstecken
            this.SolutionGraph.UnPlug(modul);
            this.SolutionGraph.Plug(slot, modul);

            // The check reads back through deviceGraph, so the subgraph is replaced only when the
            // new plug is visible there.
            if (slot.PluggedModule(deviceGraph) != null)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, this.SolutionGraph, this.FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();
            this.MarkAsDone<PlugArticleInRackAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Wenn das notwendige Rack noch nicht berechnet ist, dann raus hier.
            if (!this.IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            // Devices are iterated only after both the base check and the NotExistsRackAutoRule
            // done-mark have passed.
            return this.IterateDevices(d => "AsInterface" == d.DeviceTypeId);
        }
    }
}
