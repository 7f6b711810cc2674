/*
 * Marker result saying the maximum temperature for vertical installation is exceeded for the
 * associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    public sealed class VerticalInstallationMaxTemperatureExceededResult : BaseResult
    {
        public VerticalInstallationMaxTemperatureExceededResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
