/*
 * Runs a per-device rule over every drive controller device the wrapper factory supplies and
 * flattens the results into one lazy sequence. Devices are fetched only when the results are
 * enumerated.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController
{
    internal class S71500DriveControllerRuleAdapter(
        IWrapperFactory factory,
        IRule<IS71500DriveControllerDevice> rule) : IRule
    {
        private readonly IWrapperFactory _factory = factory;
        private readonly IRule<IS71500DriveControllerDevice> _rule = rule;

        public IEnumerable<IResult> Execute() =>
            _factory.S71500DriveControllers().SelectMany(device => _rule.Execute(device));
    }
}
