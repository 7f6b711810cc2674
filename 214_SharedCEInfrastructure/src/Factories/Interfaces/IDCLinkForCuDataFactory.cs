/*
 * Declares a factory that reads DC link info for a control unit, with a nullable result, and
 * line-module info arrays built with a supplied line module data factory.
 */
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IDCLinkForCuDataFactory
{
    DCLinkInfoForCu? GetDCLinkInfoForCU(string dcLinkId);
    LineModuleInfoForCU[] GetLineModuleInfoForCU(string dcLinkId, ILineModuleDataFactory lineModuleDataFactory);
}
