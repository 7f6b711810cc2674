/*
 * Keeps the InfeedBySeparateDc24VoltPowerSupply flag on the child articles of controllers and IO
 * systems in line with the Dc24Volt calculation service. When marks the rule done immediately and
 * queues every controller or IO system except S7_1500, and OnDeviceSelected records each device
 * graph. Then sets the flag on articles whose separate infeed is mandatory and removes it from
 * those where it is neither mandatory nor optional. If anything changed, it replaces the device
 * subgraph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    /// <summary>
    /// Setzt die Property 'InfeedBySeparateDc24VoltPowerSupply' auf 'true' bei Artikeln, die eine separate Einspeisung benötigen, und entfernt sie bei Artikeln, für die keine separate Einspeisung möglich ist.
    /// </summary>
    public class SetMandatoryInfeedAutoRule : BaseDeviceAutoRule
    {
        #region Properties

        /// <summary>
        /// Returns The current Dc24VoltCalculationService
        /// </summary>
        private IDc24VoltCalculationService Dc24VoltCalculationService
        {
            get
            {
                // The service is fetched from the locator on every access, and Then reads it twice
                // per device graph.
                return CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);
            }
        }
        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            foreach (var solutionGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var anythingChanged = false;
                var device = GetDevice(solutionGraph);

                if (null == device)
                {
                    // A recorded graph without a device stops the rule with a RuleException rather
                    // than being skipped.
                    throw new RuleException(this, "No Device in DeviceGraph.");
                }

                var mandatoryChilds = Dc24VoltCalculationService.GetArticlesWithMandatorySeparateInfeed(solutionGraph, device).ToList();
                var optionalChilds = Dc24VoltCalculationService.GetArticlesWithOptionalSeparateInfeed(solutionGraph, device).ToList();

                foreach (var child in solutionGraph.GetChildren<Article>(device, false))
                {
                    // Articles in the optional list are left untouched, so a flag set earlier on
                    // them stays.
                    if (mandatoryChilds.Contains(child))
                    {
                        // The setter and remover return whether they changed anything. Or-ing the
                        // results means a single change anywhere triggers the subgraph replacement
                        // below.
                        anythingChanged |= child.SetProperty("InfeedBySeparateDc24VoltPowerSupply", bool.TrueString, true);
                    }
                    else if (!optionalChilds.Contains(child))
                    {
                        anythingChanged |= child.RemoveProperty("InfeedBySeparateDc24VoltPowerSupply");
                    }
                }

                if (anythingChanged)
                {
                    RuleHelper.ReplaceDeviceSubGraph(solutionGraph, device, this, SolutionGraph, FactLocator);
                }
            }
        }

        /// <inheritdoc />
        public override bool When()
        {
            var deviceTypes = Controller.All.Concat(IoSystems.All).Except("S7_1500".Yield());

            if (base.When())
            {
                IterateDevices(d => deviceTypes.Contains(d.DeviceTypeId));
            }

            // The rule is marked done here in When, regardless of the base result, so
            // CreateDc24VoltNetworkInterfaceAutoRule can proceed without waiting for Then.
            MarkAsDone<SetMandatoryInfeedAutoRule>();

            return true;
        }

        #endregion
    }
}
