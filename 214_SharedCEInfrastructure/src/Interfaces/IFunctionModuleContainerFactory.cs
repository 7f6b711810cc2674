/*
 * Declares a factory for function module containers. It can build them from a control mode, from
 * an existing container in control unit, axis and CNC software context, or from an explicit
 * function module list. It also reports the items available for a control mode and a sampling
 * pair.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Enums;
using Shared.CE.DomainModel.FunctionModules;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.InteropServices;
using FunctionModule = Shared.Common.DomainModel.Commons.Enums.FunctionModule;

namespace Shared.CE.Infrastructure.Interfaces;

public interface IFunctionModuleContainerFactory
{
    /// <summary>
    /// Because of [Optional], callers may omit current, and the compiler then passes null.
    /// </summary>
    FunctionModuleContainer Create(ControlMode controlMode, [Optional] FunctionModuleContainer? current);

    FunctionModuleContainer CreateFromCurrent(string controlUnitId, string axisId, string cncSoftware, FunctionModuleContainer current);
    
    FunctionModuleContainer CreateFromCurrent(ControlMode controlMode, IList<FunctionModule> functionModules, FunctionModuleContainer current);

    FunctionModuleAvailableItems CreateAvailable(ControlMode controlMode, Sampling? basicPositioner, Sampling? positionControl);
}
