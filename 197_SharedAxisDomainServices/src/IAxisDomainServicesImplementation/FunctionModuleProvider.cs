/*
 * Supplies the function modules that a given combi motor module does not support, by asking the
 * motor-module database adapter with the order number fixed at construction.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class FunctionModuleProvider : IFunctionModuleProvider
{
    private readonly IDBAdapterForMotorModules  _dbAdapterForMotorModule;
    private readonly string                     _combiMotorModuleOrderNumber;

    public FunctionModuleProvider( IDBAdapterForMotorModules dbAdapterForMotorModule, string combiMotorModuleOrderNumber )
    {
        _dbAdapterForMotorModule = dbAdapterForMotorModule;
        _combiMotorModuleOrderNumber = combiMotorModuleOrderNumber;
    }

    public IEnumerable<FunctionModule> GetNonSupportedFunctionModules()
    {
        // A null from the adapter is turned into an empty sequence, so callers can enumerate the
        // result without a null check.
        return _dbAdapterForMotorModule.GetNonSupportedFunctionModules(_combiMotorModuleOrderNumber) ?? Enumerable.Empty<FunctionModule>();
    }
}
