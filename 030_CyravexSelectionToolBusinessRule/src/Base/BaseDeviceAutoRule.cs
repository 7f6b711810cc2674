/*
 * Base for automatic rules: sets the rule type to Auto and resolves the calculation service
 * locator from the global facts on each access.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseDeviceAutoRule : PureBaseDeviceRule
{
    protected BaseDeviceAutoRule()
    {
        RuleType = "Auto";
    }

    protected ICalculationServiceLocator CalculationServiceLocator => FactLocator.ResolveGlobal<ICalculationServiceLocator>();
}
