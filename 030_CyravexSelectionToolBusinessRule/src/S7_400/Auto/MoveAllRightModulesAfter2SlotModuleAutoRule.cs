namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Logging;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Base;

	/// <summary>
    /// Rule that moves all right to modules in case there are modules that use more than 1 slot of the rack
    /// </summary>
    public class MoveAllRightModulesAfter2SlotModuleAutoRule : BaseDeviceAutoRule
    {
        #region --- private methods ---

        /// <summary>
        /// Get all module that are pluged and took more than 1 slot
        /// </summary>
        /// <param name="deviceGraph">Device solution graph</param>
        /// <param name="device">Device</param>
        /// <returns>All modules that took more than one slot</returns>
        private IEnumerable<Article> GetPluggedMoreThanOneSlotModules(ISolutionGraph deviceGraph, Device device)
        {
            if (null == deviceGraph || null == device)
            {
                return new List<Article>();
            }

            // Any module with a SlotCount property is returned, including SlotCount 1; the caller
            // filters those out.
            return device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => !this.ProductService.GetArticlePropertyValue(mod.Mlfb, "SlotCount").IsNull).ToList();
        }

        /// <summary>
        /// Move all the right modules to the next free slot
        /// </summary>
        /// <param name="baseSlot">Slot to which it should be moved right</param>
        /// <param name="deviceGraph">Device graph</param>
        /// <param name="solutionGraph">Solution graph</param>
        /// <returns>True if everything is ok otherwise false</returns>
        private bool MoveRightModules(Slot baseSlot, ISolutionGraph deviceGraph, ISolutionGraph solutionGraph)
        {
            if (null == baseSlot || null == deviceGraph || null == solutionGraph)
            {
                GLog.Warning("Rule 'MoveAllRightModulesAfter2SlotModuleAutoRule' could not run because the parameters are not fully set.", this);
                return false;
            }

            // Without a free slot to the right nothing can shift, so false is returned and the
            // graph stays unchanged.
            var nextFreeSlot = this.SearchNextFreeSlot(baseSlot, deviceGraph);

            if (null == nextFreeSlot)
            {
                return false;
            }

            // Walks left from the free slot toward baseSlot, moving each module one slot right, so
            // the slot after baseSlot is emptied last.
            for (var previousSlot = nextFreeSlot.GetPredecessorSlot(deviceGraph, true); null != previousSlot; previousSlot = previousSlot.GetPredecessorSlot(deviceGraph, true))
            {
                if (previousSlot == baseSlot)
                {
                    // Reaching baseSlot means every module between it and the free slot has
                    // shifted by one.
                    return true;
                }

                var module = previousSlot.PluggedModule(deviceGraph);
                if (null != module)
                {
                    // Moving from right to left means the successor slot is always already empty
                    // when a module is replugged into it.
                    previousSlot.GetSuccessorSlot(deviceGraph).RePlug(module, solutionGraph);
                }
            }

            // Reached only if the walk leaves the rack without meeting baseSlot; modules already
            // moved stay moved.
            return false;
        }

        #endregion

        #region --- protected methods ---

		/// <summary>
		/// Event that occurs when a device is selected
		/// </summary>
		/// <param name="deviceGraph">Device graph</param>
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            foreach (var pluggedMoreThatOneSlotModules in this.GetPluggedMoreThanOneSlotModules(deviceGraph, device))
            {
                var slotCount = this.ProductService.GetArticlePropertyValue(pluggedMoreThatOneSlotModules.Mlfb, "SlotCount").AsInt();
                if (slotCount == 1)
                {
                    continue;
                }

                var pluggedSlots = pluggedMoreThatOneSlotModules.GetSlotsIncoming(deviceGraph).OrderBy(slot => slot.SlotPositionInRack);
                // Slots still needed beyond those the module occupies. Example: SlotCount 2 with 1
                // incoming slot gives 1.
                var moreSlotsUsed = slotCount - pluggedSlots.Count();
                if (moreSlotsUsed == 0)
                {
                    continue;
                }

                // successor(s) are not free
                this.WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, pluggedMoreThatOneSlotModules, moreSlotsUsed }, this));
            }
        }

        /// <summary>
        /// Search the next free slot after the given slot
        /// </summary>
        /// <param name="baseSlot">Slot where should be searched</param>
        /// <param name="deviceGraph">Device graph</param>
        /// <returns>Next free slot</returns>
        private Slot SearchNextFreeSlot(Slot baseSlot, ISolutionGraph deviceGraph)
        {
            if (null == baseSlot || null == deviceGraph)
            {
                return null;
            }

            // Searches only to the right of baseSlot; the first slot without a module is returned.
            for (var successorSlot = baseSlot.GetSuccessorSlot(deviceGraph); null != successorSlot; successorSlot = successorSlot.GetSuccessorSlot(deviceGraph))
            {
                if (!successorSlot.HasModule(deviceGraph))
                {
                    return successorSlot;
                }
            }

            return null;
        }

		/// <summary>
		/// Then method
		/// </summary>
		public override void Then()
        {
            base.Then();

            // get the latest solution graph
			var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();

            var whenResults = this.GetWhenResultObjects<object[]>();
            var deviceGraphsToChange = new HashSet<ISolutionGraph>();
            foreach (var whenResult in whenResults)
            {
                if (whenResult.Length != 4)
                {
                    continue;
                }

                var deviceGraph = whenResult[0] as ISolutionGraph;
                var device = whenResult[1] as Device;
                var module = whenResult[2] as Article;
                var moreSlotsUsed = Convert.ToInt32(whenResult[3]);

                if (null == deviceGraph || null == device || null == module || moreSlotsUsed == 0)
                {
                    continue;
                }

                // Only modules missing a single slot are supported; any larger gap stops the rule
                // with an exception.
                if (moreSlotsUsed > 1)
                {
                    throw new RuleException(this, "Has not been specified.");
                }

                // Modules with no incoming slot are skipped, since there is nothing to shift from.
                var moduleSlot = module.GetSlotIncoming(deviceGraph);
                if (null == moduleSlot)
                {
                    continue;
                }

                // move all modules right to the next free slot
                if (this.MoveRightModules(moduleSlot, deviceGraph, solutionGraph))
                {
                    // A HashSet makes each device graph replaced only once, even when several
                    // modules in it moved.
                    deviceGraphsToChange.Add(deviceGraph);
                }
            }

            foreach (var deviceGraph in deviceGraphsToChange)
            {
                var device = this.GetDevice(deviceGraph);
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
            }

            // The passed fact is inserted even when no module moved.
            this.FactLocator.Insert(new RulePassedFact<MoveAllRightModulesAfter2SlotModuleAutoRule>(), this);
        }

        /// <summary>
        /// When method.
        /// </summary>
        /// <returns>True or false</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // only possible for this device type
            return this.IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }

        #endregion
    }
}
