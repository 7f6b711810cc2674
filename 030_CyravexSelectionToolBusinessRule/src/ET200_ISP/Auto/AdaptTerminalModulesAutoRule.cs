/*
 * For each ET200_ISP device, walks the rack's slots in position order and makes sure each module
 * carries a terminal module accessory. That accessory is either a real one or a pseudo one, which
 * is used when the predecessor slot's module already has a real terminal module. OnDeviceSelected
 * records graph and device pairs, and When lets the rule fire once the interface module or power
 * supply accessory rule is done. Then processes each recorded pair by editing SolutionGraph, and
 * passes the device subgraph to RuleHelper when anything changed. Real terminal modules take their
 * contact style from the device-wide screw versus spring count; pseudo codes follow the
 * predecessor's terminal module.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.IoSystems.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class AdaptTerminalModulesAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Created anew in each Then that has work, because it needs ProductService; the lambdas in
        /// the slot loop read it.
        /// </summary>
        private TerminalModulesHelper _tmHelper;

        public AdaptTerminalModulesAutoRule()
        {
            this.RuleType = "Auto";
        }

        /// <summary>
        /// Groups are tested in order, so a module in both groups gets the relay code; electronic
        /// modules get the screw or spring variant chosen by useScrewContacts. Any other module
        /// throws RuleException, which aborts the whole Then.
        /// </summary>
        private string GetTerminalModuleMlfbByModuleMlfb(string mlfb, bool useScrewContacts, Cyravex.Business.SelectionTool.Services.IProductService productService)
        {
            if (productService.IsMemberOfArticleGroup(mlfb, "DigitalOutputRelay"))
            {
                return "6ES7193-7CB00-0AA0";
            }
            if (productService.IsMemberOfArticleGroup(mlfb, "ElectronicModule"))
            {
                return !useScrewContacts ? "6ES7193-7CA11-0AA0" : "6ES7193-7CA00-0AA0";
            }
            throw new RuleException(this, "Not TerminalModuleMlfb found for " + mlfb);
        }

        /// <summary>
        /// Same lookup for pseudo terminal module codes, with an extra case for interface modules.
        /// Callers pass the predecessor's module code, so the pseudo placed on a module reflects
        /// its neighbour, not itself; a code in none of the groups throws.
        /// </summary>
        private string GetDummyTerminalModuleMlfbByModuleMlfb(string mlfb, bool useScrewContacts, Cyravex.Business.SelectionTool.Services.IProductService productService)
        {
            if (productService.IsMemberOfArticleGroup(mlfb, "DigitalOutputRelay"))
            {
                return "TST_0000038-ET-200-ISP";
            }
            if (productService.IsMemberOfArticleGroup(mlfb, "ElectronicModule"))
            {
                return !useScrewContacts ? "TST_0000040-ET-200-ISP" : "TST_0000039-ET-200-ISP";
            }
            if (productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule"))
            {
                return "TST_0000037-ET-200-ISP";
            }
            throw new RuleException(this, "Not TerminalModuleMlfb found for " + mlfb);
        }

        /// <summary>
        /// Records the graph and device as a two-element array; Then relies on that shape and order
        /// and skips entries that differ.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            base.Then();

            bool anyChanged = false;

            var whenResults = GetWhenResultObjects<object[]>().ToList();

            // Even with nothing recorded the rule marks itself done, so rules waiting on IsDone
            // for it can proceed.
            if (!whenResults.Any())
            {
                MarkAsDone<AdaptTerminalModulesAutoRule>();
                return;
            }

            _tmHelper = new TerminalModulesHelper(ProductService);

            foreach (object[] o in whenResults)
            {
                if (o.Length != 2) continue;
                ISolutionGraph deviceGraph = o[0] as ISolutionGraph;
                if (null == deviceGraph) continue;
                Device device = o[1] as Device;
                if (null == device) continue;

                // Only the first unplugged rack is considered; a device without one is skipped.
                Rack rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
                if (null == rack) continue;
                var slots = rack.GetSlots(deviceGraph).OrderBy(s => s.SlotPositionInRack);
                // Worked out once per device, so all new real terminal modules in it share one
                // contact style.
                bool useScrewContacts = UseScrewContacts(device, deviceGraph, ProductService);
                foreach (Slot slot in slots)
                {
                    // Slots are visited from left to right by SlotPositionInRack, and the first
                    // empty slot ends the walk, so modules after a gap are not adjusted.
                    Module moduleInSlot1 = slot.PluggedModule(SolutionGraph);

                    //no more modules arround
                    if (moduleInSlot1 == null)
                    {
                        break;
                    }

                    //nothing regarded if comes a power supply
                    if (ProductService.IsMemberOfArticleGroup(moduleInSlot1.Mlfb, "PowerSupply"))
                    {
                        continue;
                    }

                    //check, if the plugged module already has a tm
                    Article tmInSlot1 = slot.GetArticlesAll(SolutionGraph).FirstOrDefault(a => _tmHelper.IsActualTerminalModule(a.Mlfb));
                    // slot2 is checked for null before it is dereferenced.
                    Slot slot2 = slot.GetPredecessorSlot(SolutionGraph, true);
                    //no predecessor
                    if (slot2 == null)
                    {
                        continue;
                    }
                    // An empty predecessor does not stop processing; only a power supply in it
                    // skips the current slot.
                    Module moduleInSlot2 = slot2.PluggedModule(SolutionGraph);

                    //nothing regarded if comes a power supply
                    if (moduleInSlot2 != null && ProductService.IsMemberOfArticleGroup(moduleInSlot2.Mlfb, "PowerSupply"))
                    {
                        continue;
                    }

                    Article tmInSlot2 = slot2.GetArticlesAll(SolutionGraph).FirstOrDefault(a => _tmHelper.IsActualTerminalModule(a.Mlfb));
                    // Four cases follow. If neither slot has a real terminal module, a real one is
                    // added. If the predecessor has one and the current slot holds a pseudo, the
                    // pseudo is kept when it matches or else swapped. If the predecessor has one
                    // and the current slot has no accessory, a pseudo is added. If both slots have
                    // a real one, the current slot's real one becomes a pseudo.
                    if (tmInSlot1 == null)
                    {
                        //no tm in plugged module
                        if (tmInSlot2 == null)
                        {//no tm in predecessor
                         //add a tm for the plugged module
                            SolutionGraph.Remove(moduleInSlot1);
                            // The module just removed from the graph is attached to the same slot
                            // again before the new terminal module is added to it.
                            slot.Add(moduleInSlot1, SolutionGraph);
                            Accessory addTm1 = SolutionFactory.CreateAccessory(GetTerminalModuleMlfbByModuleMlfb(moduleInSlot1.Mlfb, useScrewContacts, ProductService));
                            addTm1.AddProperty("CreatedByAutoRule", bool.TrueString);
                            moduleInSlot1.Add(addTm1, SolutionGraph);

                            anyChanged = true;
                        }
                        else if (slot.GetArticlesAll(SolutionGraph).Any(a => _tmHelper.IsPseudoArticle(a.Mlfb)))
                        {//tm in predecessor, old pseudo for plugged module
                            // Only the first pseudo article in the slot is checked and possibly
                            // replaced.
                            Article oldPseudo = slot.GetArticlesAll(SolutionGraph).First(a => _tmHelper.IsPseudoArticle(a.Mlfb));
                            //pseudo is okay - this is the correct pseudo tm in plugged module
                            if (IsCorrectPseudoTerminalModule(oldPseudo, tmInSlot2))
                            {
                                continue;
                            }

                            //wrong pseudo - remove it, insert correct pseudo tm
                            SolutionGraph.Remove(oldPseudo);
                            // The replacement pseudo's code is derived from the predecessor's
                            // module and terminal module, not from moduleInSlot1.
                            CreatePseudoArticle(tmInSlot2, slot2, moduleInSlot1);

                            anyChanged = true;
                        }
                        else if (!slot.GetArticlesAll(SolutionGraph).Any(a => a is Accessory))
                        {//tm in predecessor, no tm dummy in plugged module
                            //create dummy tm in moduleInSlot
                            CreatePseudoArticle(tmInSlot2, slot2, moduleInSlot1);
                            anyChanged = true;
                        }

                        // Writes the slot's current name back as its Name property; the continue
                        // for a correct pseudo skips this.
                        slot.SetProperty("Name", slot.Name, true);
                    }
                    else
                    {
                        //tm in plugged module

                        //predecessor has a tm
                        if (tmInSlot2 != null)
                        {
                            //if the predecessor doesn't contain a power supply
                            if (!ProductService.IsMemberOfArticleGroup(slot.GetPredecessorSlot(SolutionGraph, true).PluggedModule(SolutionGraph).Mlfb, "PowerSupply"))
                            {
                                //remove the old tm and replace it with a pseudo tm
                                SolutionGraph.Remove(tmInSlot1);
                                // The real terminal module in the current slot is dropped, and a
                                // pseudo matching the predecessor's terminal module is added in
                                // its place.
                                CreatePseudoArticle(tmInSlot2, slot2, moduleInSlot1);
                                anyChanged = true;
                            }
                        }
                    }
                }

                if (anyChanged)
                {
                    // Hands the edited device subgraph to RuleHelper; this happens only when
                    // anyChanged was set.
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
                }
            }

            MarkAsDone<AdaptTerminalModulesAutoRule>();
        }

        private void CreatePseudoArticle(Article predecessorTerminalModule, Slot predecessorSlot, Module module)
        {
            // Contact style comes from the predecessor's terminal module code, not from the
            // device-wide count used for real modules. Example: the predecessor holds an
            // electronic module with 6ES7193-7CA11-0AA0, so ShouldUseScrewContacts gives false and
            // the pseudo code is TST_0000040-ET-200-ISP. IsCorrectPseudoTerminalModule later
            // accepts that pair.
            var useScrewContacts = ShouldUseScrewContacts(predecessorTerminalModule.Mlfb);
            var mlfb = GetDummyTerminalModuleMlfbByModuleMlfb(predecessorSlot.PluggedModule(SolutionGraph)?.Mlfb, useScrewContacts, ProductService);
            Accessory addTm2 = SolutionFactory.CreateAccessory(mlfb);
            addTm2.AddProperty("CreatedByAutoRule", bool.TrueString);
            module.Add(addTm2, SolutionGraph);
        }

        /// <summary>
        /// Accepts a pseudo only when the predecessor's real terminal module is the one paired with
        /// that pseudo code; an unknown pseudo code is never accepted, so the caller replaces it.
        /// </summary>
        private static bool IsCorrectPseudoTerminalModule(Article pseudoTerminalModule, Article predecessorTerminalModule)
        {
            switch (pseudoTerminalModule.Mlfb)
            {
                case "TST_0000037-ET-200-ISP": // interface module
                    var predecessorArticleNumber = predecessorTerminalModule.Mlfb;
                    return predecessorArticleNumber == "6ES7193-7AA00-0AA0" || predecessorArticleNumber == "6ES7193-7AB00-0AA0" || predecessorArticleNumber == "6ES7193-7AA10-0AA0";
                case "TST_0000038-ET-200-ISP": // digital output relay
                    return predecessorTerminalModule.Mlfb == "6ES7193-7CB00-0AA0";
                case "TST_0000039-ET-200-ISP": // electronic module, screw contacts
                    return predecessorTerminalModule.Mlfb == "6ES7193-7CA00-0AA0";
                case "TST_0000040-ET-200-ISP": // electronic module, spring contacts
                    return predecessorTerminalModule.Mlfb == "6ES7193-7CA11-0AA0";
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for the listed codes; every other code, including null, means spring contacts.
        /// </summary>
        private static bool ShouldUseScrewContacts(string accessoryMlfb)
        {
            return accessoryMlfb == "6ES7193-7CA00-0AA0" || accessoryMlfb == "6ES7193-7AA00-0AA0" || accessoryMlfb == "TST_0000037-ET-200-ISP" || accessoryMlfb == "TST_0000038-ET-200-ISP" || accessoryMlfb == "TST_0000039-ET-200-ISP";
        }

        /// <summary>
        /// Counts screw and spring terminal module accessories in the device; a tie, including zero
        /// of both, picks screw contacts.
        /// </summary>
        private bool UseScrewContacts(Device device, ISolutionGraph solutionGraph, Cyravex.Business.SelectionTool.Services.IProductService productService)
        {
            int screwCounter = Cyravex.Business.SelectionTool.Helper.SolutionProductHelper.GetAccessoryInDeviceByArticleGroup(device, "TerminalModuleScrewContacts", solutionGraph, productService).Count();
            int springCounter = Cyravex.Business.SelectionTool.Helper.SolutionProductHelper.GetAccessoryInDeviceByArticleGroup(device, "TerminalModuleSpringContacts", solutionGraph, productService).Count();

            return screwCounter >= springCounter;
        }

        /// <summary>
        /// The rule can fire as soon as either of the two accessory rules is done, not necessarily
        /// both; IterateDevices over ET200_ISP devices then decides the result.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<InterfaceModuleAccessoriesAutoRule>() && !IsDone<PowerSupplyAccessoriesAutoRule>())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
