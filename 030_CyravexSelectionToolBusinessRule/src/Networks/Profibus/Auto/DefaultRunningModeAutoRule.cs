/*
 * Assigns a default running mode to Profibus network interfaces that have none. It waits on no
 * other auto rule and marks itself done at the start of When so DefaultAddressAutoRule can follow.
 * It returns true even when nothing qualifies. The matching interfaces reach Then as one sequence,
 * which hands them with the product service and solution graph to RuleHelper.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Fact = Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto
{
    /// <summary>
    /// Auto Standardmodus für Netzwerkschnittstelle setzen
    /// </summary>
    public class DefaultRunningModeAutoRule : BaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultRunningModeAutoRule"/> class.
        /// </summary>
        public DefaultRunningModeAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            // The constraint holds the whole filtered sequence as one object, so it is read back
            // as an IEnumerable of interfaces. It is null when When found none.
            var networkInterfaces = GetWhenResultObjects<System.Collections.Generic.IEnumerable<NetworkInterface>>().FirstOrDefault();

            if (networkInterfaces != null)
            {
                RuleHelper.SetDefaultRunningModeProfibus(ProductService, SolutionGraph, networkInterfaces);
            }
        }

        /// <summary>
        /// When.
        /// </summary>
        /// <returns>The bool.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            MarkAsDone<DefaultRunningModeAutoRule>();

            var networkPorts = FactLocator.Resolve<NetworkInterface>(this).ToList();

            if (!networkPorts.Any())
            {
                return true;
            }

            // This is a deferred query: it is evaluated by Any below and again when Then
            // enumerates it.
            var networkPortsLocal = networkPorts.Where(networkPort => string.IsNullOrEmpty(networkPort.RunningMode) && networkPort.NetworkType == "Profibus");

            if (!networkPortsLocal.Any())
            {
                return true;
            }

            WhenResults.Add(new RuleConstraint(networkPortsLocal, this));

            return true;
        }
    }
}
