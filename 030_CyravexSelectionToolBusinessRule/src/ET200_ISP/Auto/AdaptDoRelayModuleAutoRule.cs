using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation.IoSystems.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared;
using IspHelper = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class AdaptDoRelayModuleAutoRule : BaseDeviceAutoRule
    {
        private TerminalModulesHelper _tmHelper;

        public AdaptDoRelayModuleAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            WhenResults.Add(new Cyravex.Rule.RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            base.Then();
            var hasChange = false;
            var relaysResults = GetWhenResultObjects<object[]>().ToList();
            if (!relaysResults.Any())
            {
                MarkAsDone<AdaptDoRelayModuleAutoRule>();
                return;
            }

            _tmHelper = new TerminalModulesHelper(ProductService);

            foreach (var result in relaysResults)
            {
                // Entries are built in OnDeviceSelected as [deviceGraph, device]; anything else is
                // skipped.
                if (result.Length != 2)
                    continue;
                var device = result[1] as Device;
                var deviceGraph = result[0] as ISolutionGraph;
                if (deviceGraph == null || null == device)
                    continue;
                var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
                if (null == rack)
                    continue;
                // Slots are walked in rack order because the predecessor and successor lookups
                // below depend on position.
                var slots = rack.GetSlots(SolutionGraph,false).OrderBy(s => s.SlotPositionInRack);
                foreach (var slot in slots)
                {
                    var pluggedModule = slot.PluggedModule(SolutionGraph);
                    if (null == pluggedModule)
                        break; //das Ende der Stationsraeckstruktur wurde erreicht, kein Handlungsbedarf

                    if (!ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "DigitalOutputRelay"))
                        continue; //er Platzhalter ist nicht fuer Relaismodule vorgesehen, kein Handlungsbedarf

                    var terminalModuleInternal = slot.GetArticlesAll(SolutionGraph,false).FirstOrDefault(a => _tmHelper.IsActualTerminalModule(a.Mlfb));
                    // The reserve module may also sit on the preceding slot, so both places are
                    // checked before adding anything; the first slot has no preceding slot.
                    var terminalModuleExternal = slot.GetPredecessorSlot(SolutionGraph,true)?.GetArticlesAll(SolutionGraph, false).OfType<Accessory>().FirstOrDefault(a => _tmHelper.IsActualTerminalModule(a.Mlfb));

                    if (terminalModuleInternal == null)
                    {
                        if (null == terminalModuleExternal) // es ist kein Relaismodul vorhanden und auch kein externes Reservemodul
                        {
                            // No terminal module anywhere: one is added inside the relay module.
                            // hasChange is set here, so the device subgraph is rebuilt.
                            var reserveModule = SolutionFactory.CreateAccessory("6ES7193-7CB00-0AA0");
                            reserveModule.AddProperty("CreatedByAutoRule", bool.TrueString);
                            pluggedModule.Add(reserveModule, SolutionGraph);
                            hasChange = true;
                        }
                        else if(!_tmHelper.IsTerminalModuleRelay(terminalModuleExternal.Mlfb)) // es ist kein Relaismodul vorhanden, sondern ein Reservemodul der Geometrie B aber kein Relaismodul der Geometrie A
                        {
                            // The external module is not a relay terminal module, so a reserve DO
                            // module is inserted in front and the relay module gets its own
                            // terminal module.
                            CreateReserveModuleInNewSlot(slot, rack, false, SolutionGraph);
                            var reserveModule = SolutionFactory.CreateAccessory("6ES7193-7CB00-0AA0");
                            reserveModule.AddProperty("CreatedByAutoRule", bool.TrueString);
                            pluggedModule.Add(reserveModule, SolutionGraph);
                            hasChange = true;
                        }
                    }
                    else if (null != terminalModuleExternal) //wenn ein Relais innerhalb des DO-Moduls und zusätzlich das externe Reservemodul vorhanden ist, wird das interne Modul entfernt
                    {
                        // Having both would be a duplicate, so the internal one is dropped and the
                        // external one kept.
                        SolutionGraph.Remove(terminalModuleInternal);
                        hasChange = true;
                    }
                    else
                    {
                        var successorSlot = slot.GetSuccessorSlot(SolutionGraph);
                        var successorModule = successorSlot?.PluggedModule(SolutionGraph);
                        if (successorModule != null && !ProductService.IsMemberOfArticleGroup(successorModule.Mlfb, "DigitalOutputRelay") && !ProductService.IsMemberOfArticleGroup(successorModule.Mlfb, "Reservemodule")) //wenn im suksessorsteckplatz kein DORM oder ReserveDORM gesteckt ist, dann wird ReserveDORM gesteckt
                        {
                            // The reserve module is placed at the successor position with its own
                            // terminal module, so the relay module is followed by a reserve slot.
                            CreateReserveModuleInNewSlot(successorSlot, rack, true, SolutionGraph);
                            hasChange = true;
                        }
                    }
                }

                if (hasChange)
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }

            MarkAsDone<AdaptDoRelayModuleAutoRule>();
        }

        private static void AdaptSlotNames(Rack rack, ISolutionGraph solutionGraph)
        {
            var slots = rack.GetSlots(solutionGraph, false).OrderBy(s => s.SlotPositionInRack);
            foreach (var slot in slots)
            {
                var succ = slot.GetSuccessorSlot(solutionGraph);
                // Stops at the last slot, since it has no successor to rename.
                if (null == succ)
                    return;

                if (slot.Name != succ.Name)
                    continue;

                int number;
                // Only numerically named "other" slots are renumbered; e.g. two adjacent slots
                // both named "4" become "4" and "5". Renaming works one step at a time, so a chain
                // of equal names is fixed as the walk reaches each pair.
                if (!IspHelper.IsOtherSlot(slot)|| !int.TryParse(slot.Name, out number))
                    continue;

                succ.Name = (number + 1).ToString();
            }
        }

        private static void CreateReserveModuleInNewSlot(Slot slotRelayModule, Rack rack, bool createTerminalModule, ISolutionGraph solutionGraph)
        {
            // The new slot takes the relay slot's name; AdaptSlotNames later removes the duplicate
            // name.
            var newSlot = new Slot {Name = slotRelayModule.Name};
            rack.InsertSlot(newSlot, slotRelayModule.SlotPositionInRack, solutionGraph); // durch Einfügen verrutschen alle Steckplätze um den einen Neuen hinter sich
            var lastSlot = rack.GetSlots(solutionGraph, false).Last(); // nach das Einfügen des Steckplatzes muss Last() verwendet werden, da GetSlots() die einzelnen Steckplätze sortiert
            // Removing the last slot keeps the number of slots in the rack the same after the
            // insert.
            IspHelper.UnplugAndRemoveSlot(solutionGraph, lastSlot); // der letzte Steckplatz der Station kann über die vorhanden Methode nicht als Platzhalter genutzt werden
            AdaptSlotNames(rack, solutionGraph); // Aufgrund der Einfuegeoperation an dieser Stelle ist die Sortierung und Benennung der Steckplaetze nicht mehr konsistent (innerhalb desselben Gestells). Die Namen werden deshalb korrigiert

            // The reserve DO module is always plugged; the terminal module is optional.
            var reserveDOMod = SolutionFactory.CreateModule("6ES7138-7AA00-0AA0");
            newSlot.Add(reserveDOMod, solutionGraph);
            if (!createTerminalModule)
                return; // wenn kein externes Reservemodul erzeugt werden muss, dann sind wir hiermit fertig

            var reserveModule = SolutionFactory.CreateAccessory("TST_0000038-ET-200-ISP");
            reserveModule.AddProperty("CreatedByAutoRule", bool.TrueString);
            reserveDOMod.Add(reserveModule, solutionGraph);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // nur einmal ausführen, danach sind die Reservemodule aus diesem Algorithmus immer im Graph vorhanden
            return IsDone<AdaptTerminalModulesAutoRule>() && IterateDevices(d=> "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
