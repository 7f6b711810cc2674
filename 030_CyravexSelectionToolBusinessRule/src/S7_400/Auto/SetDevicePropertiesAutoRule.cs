 namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using System.Linq;
    using Cyravex.Graph;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Base;

    /// <summary>
    /// Rule that sets the valid device properties
    /// </summary>
	public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        #region --- constructor ---

        /// <summary>
        /// Base constructor
        /// </summary>
        public SetDevicePropertiesAutoRule()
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
            // Every selected device graph is queued unconditionally, and defaults are applied in
            // Then.
            this.WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }

		/// <summary>
		/// Then method
		/// </summary>
		public override void Then()
        {
            base.Then();

            foreach (var deviceGraph in this.GetWhenResultObjects<ISolutionGraph>())
            {
                if (null == deviceGraph)
                {
                    continue;
                }

                // The first root Device node is taken; a device graph without one is treated as an
                // error and stops the rule.
                var device = deviceGraph.GetRootNodesOfType<Device>().FirstOrDefault();
                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(this.ProductService, device);
            }

            // The passed fact is inserted only after defaults have been set on every queued
            // device.
            this.FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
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
