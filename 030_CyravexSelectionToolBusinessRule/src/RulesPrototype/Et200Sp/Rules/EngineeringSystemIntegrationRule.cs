/*
 * Reports each plugged module that the device says cannot be integrated into the engineering
 * system, yielding one IncompatibleWithEngineeringSystemResult per module. Base unit covers and
 * motor starters are skipped before the device is asked, so they never produce a result.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class EngineeringSystemIntegrationRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice input)
        {
            foreach (var module in input.PluggedModules)
            {
                // Membership in either article group is enough to skip the module.
                if (DoesNotNeedToBeCheckedForIntegration(module)) continue;
                if (!input.IsEngineeringSystemIntegrationPossible(module))
                    yield return new IncompatibleWithEngineeringSystemResult(input, module);
            }
        }

        private static bool DoesNotNeedToBeCheckedForIntegration(IPluggedModule module)
        {
            const string baseUnitCover = "BaseUnitCover";
            const string motorStarter = "MotorStarter";

            return module.IsMemberOfArticleGroup(baseUnitCover) || module.IsMemberOfArticleGroup(motorStarter);
        }
    }
}
