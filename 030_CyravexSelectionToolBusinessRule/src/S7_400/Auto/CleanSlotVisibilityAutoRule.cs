namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Base;

    /// <summary>
    /// Rule that cleans the visibility of unused slots
    /// </summary>
	public class CleanSlotVisibilityAutoRule : BaseDeviceAutoRule
    {
        #region --- constructor ---

        /// <summary>
        /// Base constructor
        /// </summary>
        public CleanSlotVisibilityAutoRule()
        {
            this.RuleType = "Auto";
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

            // Get all slots of the unplugged racks
            foreach (var slot in device.GetArticlesUnplugged<Rack>(deviceGraph).SelectMany(rack => rack.GetSlots(deviceGraph, false)))
            {
                // Only hidden slots whose target is a rack are collected; visible slots and slots
                // targeting anything else stay as they are.
                if (slot.Visible || !(slot.Target is Rack))
                {
                    continue;
                }

                // The slot itself is stored as the constraint object, so Then can read it back as
                // a Slot.
                this.WhenResults.Add(new RuleConstraint(slot, this));
            }
        }

		/// <summary>
		/// Then method
		/// </summary>
		public override void Then()
        {
            base.Then();

            // ToList copies the results first, so setting Visible cannot change the sequence being
            // iterated.
            foreach (var slot in this.GetWhenResultObjects<Slot>().ToList())
            {
                slot.Visible = true;
            }

            // The passed fact is inserted even when no slot was changed, so the completion rule
            // can still fire.
            this.FactLocator.Insert(new RulePassedFact<CleanSlotVisibilityAutoRule>(), this);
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
