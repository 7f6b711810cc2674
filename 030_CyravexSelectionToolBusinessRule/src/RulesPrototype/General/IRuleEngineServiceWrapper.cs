/*
 * Bundles the services a rule needs behind one object: product data, the solution graph, 24 V DC
 * calculation, the solution adapter and the device factory. GetCalculationService is the only
 * member keyed by an argument, the device type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

internal interface IRuleEngineServiceWrapper
{
    IProductService ProductService { get; }
    ISolutionGraph SolutionGraph { get; }
    IDc24VoltCalculationService Dc24VoltCalculationService { get; }
    ICalculationService GetCalculationService(string deviceType);
    ISolutionAdapter SolutionAdapter { get; }
    IDeviceFactoryService DeviceFactoryService { get; }
}
