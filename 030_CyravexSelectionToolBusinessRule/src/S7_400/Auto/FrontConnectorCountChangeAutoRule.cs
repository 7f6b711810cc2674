/*
 * Tops up front connector accessories on modules plugged into the racks of S7_400 devices. A
 * module that already carries at least one front connector receives copies of its first connector
 * until it reaches the count given by the product property "FrontConnectorCount". Each new
 * accessory is tagged "CreatedByAutoRule" and attached through the global solution graph. If any
 * module changed, the device subgraph is replaced once. Then only records the passed fact.
 */
namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Cyravex.Shared.Units;
    using Base;

    /// <summary>
    /// Rule that changes front connector count
    /// </summary>
	public class FrontConnectorCountChangeAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Base constructor
        /// </summary>
        public FrontConnectorCountChangeAutoRule()
        {
            this.RuleType = "Auto";
        }

        /// <summary>
		/// Event that occurs when a device is selected
		/// </summary>
		/// <param name="deviceGraph">Device graph</param>
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
			// The global graph, not deviceGraph, receives the new accessories and the replaced
			// subgraph.
			var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();

            var device = this.GetDevice(deviceGraph);
            var frontConnectorCountChanged = false;

            foreach (Module module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
            {
                // Only direct sub-articles in the "FrontConnector" group are counted. A module
                // with none of them is skipped, so this rule never adds a module's first
                // connector.
                var frontConnector = module.GetSubArticlesDirect<Article>(deviceGraph).Where(art => this.ProductService.IsMemberOfArticleGroup(art.Mlfb, "FrontConnector")).ToList();

                if (frontConnector.Any())
                {
                    // The missing count is the property value minus the connectors already
                    // present. For example, a property of 2 with 1 connector present gives 1 to
                    // add. With no property the value defaults to 1, so 1 present gives 0. If more
                    // connectors are present than required, the result is negative and nothing is
                    // added.
                    var frontConnectorCount = this.ProductService.GetArticlePropertyValue(module.Mlfb, "FrontConnectorCount").DefaultIfNull(1.As(Unit.Number)).AsInt() - frontConnector.Count;
                    if (frontConnectorCount >= 1)
                    {
                        // Each new connector copies the Mlfb of the first existing connector.
                        var frontConnectorMlfb = frontConnector.First().Mlfb;
                        // then add at least one new
                        for (; frontConnectorCount > 0; frontConnectorCount--)
                        {
                            var accessory = SolutionFactory.CreateAccessory(frontConnectorMlfb);
                            accessory.AddProperty("CreatedByAutoRule", bool.TrueString);
                            module.Add(accessory, solutionGraph);
                        }

                        frontConnectorCountChanged = true;
                    }
                }
            }

            if (frontConnectorCountChanged)
            {
                // The subgraph is replaced once per device, after all modules are processed,
                // rather than once for each module.
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
            }
        }

        /// <summary>
        /// Then method
        /// </summary>
        public override void Then()
        {
            base.Then();

            this.FactLocator.Insert(new RulePassedFact<FrontConnectorCountChangeAutoRule>(), this);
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
    }
}
