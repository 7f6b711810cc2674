/*
 * Base for device rules that need the calculation service locator, which is resolved from the
 * global facts on every access.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseDeviceRule : PureBaseDeviceRule
{
    protected ICalculationServiceLocator CalculationServiceLocator => FactLocator.ResolveGlobal<ICalculationServiceLocator>();
}
