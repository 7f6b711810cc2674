/*
 * Extends user-plugged bus modules that need two slots onto the next free slot in ET200_M racks
 * with an active backplane bus. OnDeviceSelected queues each device graph together with its Device
 * as a two-element constraint. Then resolves the global solution graph and, for queued devices
 * whose ActiveBackplaneBus is the string "True", scans the slots of the first rack. Each slot
 * holding a user-plugged bus module goes through HandleBusModulePluggedByUser, which plugs the
 * same accessory into the empty successor slot. Any successful plug leads to the device subgraph
 * being replaced in the global graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto
{
    /// <summary>
    /// Checks if there are one or more user-selected active-bus modules in a device and if so extends the device graph.
    /// </summary>
    /// <seealso cref="BaseDeviceAutoRule" />
    public class UserPluggedActiveBusModuleOnSecondSlotAutoRule : BaseDeviceAutoRule
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Creates the rule.
        /// </summary>
        public UserPluggedActiveBusModuleOnSecondSlotAutoRule()
        {
            this.RuleType = "Auto";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only after plugging. It rejects a null article, one that is not both a
        /// BusModule and a PluggableAccessory, one whose SlotCount is missing or not 2, a missing
        /// or occupied successor slot, and an article not attached to this slot alone.
        /// </summary>
        private bool HandleBusModulePluggedByUser(ISolutionGraph solutionGraph,
                                                  Accessory slotArticle, Slot slot)
        {
            //Abbruchbedingungen Start
            if (slotArticle == null || !ProductService.IsMemberOfArticleGroup(slotArticle.Mlfb, 
                                                                              "BusModule")
                || !ProductService.IsMemberOfArticleGroup(slotArticle.Mlfb, "PluggableAccessory"))
            {
                return false;
            }

            var slotCount = ProductService.GetArticlePropertyValue(slotArticle.Mlfb, "SlotCount");

            if (slotCount.IsNull || slotCount !=  2.As(Unit.Number))
            {
                return false;
            }

            // The successor is looked up in the graph passed in, which from Then is the global
            // solution graph, not the device graph.
            var m_pSlot = slot.GetSuccessorSlot(solutionGraph);

            if (m_pSlot == null || m_pSlot.HasModuleOrAccessory(solutionGraph))
            {
                return false;
            }
            //Abbruchbedingungen Ende

            if (!IsSlotOnLeftBusModuleHalf(solutionGraph, slot, slotArticle))
            {
                return false;
            }

            //Logik
            m_pSlot.Plug(slotArticle, solutionGraph);
            return true;
        }

        /// <summary>
        /// True only when the article has exactly one incoming slot and that slot is this one, so
        /// an article already attached to a second slot fails the check.
        /// </summary>
        private static bool IsSlotOnLeftBusModuleHalf(ISolutionGraph solutionGraph, Slot slot, Accessory slotArticle)
        {
            var incomingSlots = slotArticle.GetSlotsIncoming(solutionGraph)
                                           .ToList();

            return incomingSlots.Count() == 1 && incomingSlots.First() == slot;
        }

        /// <summary>
        /// Unlike HandleBusModulePluggedByUser, this also requires RuleHelper.IsPluggedByUser, so
        /// bus modules not marked as user-plugged are skipped.
        /// </summary>
        private bool IsUserPluggedBusModule(Article slotArticle)
        {
            return slotArticle is Accessory 
                   && ProductService.IsMemberOfArticleGroup(slotArticle.Mlfb, 
                                                            "BusModule")
                   && ProductService.IsMemberOfArticleGroup(slotArticle.Mlfb, 
                                                            "PluggableAccessory") 
                    && RuleHelper.IsPluggedByUser(slotArticle);
        }

        /// <summary>
        /// For actions when a device is selected
        /// </summary>
        /// <param name="deviceGraph">The currently selected device</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // The device graph and its device travel together as an object array, and Then accepts
            // only arrays of length two in this order.
            this.WhenResults.Add(new RuleConstraint(new object[] {deviceGraph, device}, this));
        }

        private bool PlugActiveBusModuleInFreeRightSlot(ISolutionGraph deviceGraph, Device device,
                                                        ISolutionGraph solutionGraph)
        {
            var isActiveBusModulePlugged = false;

            // but we work on the device graph
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();

            if (rack == null)
            {
                return isActiveBusModulePlugged;
            }

            // all unplugged slots in the rack
            foreach (var unpluggedSlot in rack.GetSlots(deviceGraph))
            {
                // check if slot is occupied
                var article = unpluggedSlot.PluggedArticle(solutionGraph);

                // The slots come from the device graph, but their occupant is read from the global
                // solution graph.
                if (article == null)
                {
                    continue;
                }

                if (!IsUserPluggedBusModule(article))
                {
                    continue;
                }


                var accessory = article as Accessory;

                // The |= lets the loop handle every qualifying slot in the rack, and the result is
                // true if at least one plug happened.
                isActiveBusModulePlugged |= HandleBusModulePluggedByUser(solutionGraph, accessory, unpluggedSlot);
            }

            return isActiveBusModulePlugged;
        }

        public override void Then()
        {
            base.Then();

            var isActiveBusModulePlugged = false;
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph is null)
            {
                throw new System.NullReferenceException(nameof(solutionGraph));
            }

            foreach (var res in GetWhenResultObjects<object[]>())
            {
                if (res.Length == 2 
                    && res[0] is ISolutionGraph deviceGraph 
                    && res[1] is Device device)
                {
                    if (device["ActiveBackplaneBus"] as string == bool.TrueString)
                    {
                        isActiveBusModulePlugged |= this.PlugActiveBusModuleInFreeRightSlot(deviceGraph, device, solutionGraph);
                    }

                    // The flag accumulates across loop iterations, so after the first device that
                    // plugged a module, each later queued device also has its subgraph replaced.
                    if (isActiveBusModulePlugged)
                    {
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }

            // The passed fact is inserted even when nothing was plugged.
            FactLocator.Insert(new RulePassedFact<UserPluggedActiveBusModuleOnSecondSlotAutoRule>(), this);
        }

        /// <summary>
        ///     to check at which time the rule is executed.
        /// </summary>
        /// <returns>
        ///     A <see cref="bool" /> value. true if the rule should be executed; otherwise false.
        /// </returns>
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }

        #endregion
    }
}
