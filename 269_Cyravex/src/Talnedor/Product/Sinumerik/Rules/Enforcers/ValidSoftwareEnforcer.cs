/*
 * Enforcer in the accessory priority group. It removes the software Mlfbs listed in each
 * ValidSoftwareResult from that result's Sinumerik One device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Enforcers;


internal class ValidSoftwareEnforcer : IEnforcer
{
    public string? OldRuleId => null;

    public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        var groupedResults = results.Of<Results.ValidSoftwareResult<ISinumerikOneDevice>>();
        foreach (var result in groupedResults)
        {
            // Removes the whole collection in one call. An empty collection leaves the device as
            // it was.
            result.Device.RemoveSoftwareAccessory(result.Mlfbs);
        }
    }

}
