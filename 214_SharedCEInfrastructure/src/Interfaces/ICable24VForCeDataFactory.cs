/*
 * Declares a factory for 24 V cable data of control electronics. It covers sensor modules in
 * cabinet and external form and terminal modules, each fetched singly by its own id or as a
 * sequence by axis id. It also creates a consumption provider.
 */
using Shared.CE.DomainServices.Interfaces;

namespace Shared.CE.Infrastructure.Interfaces;

public interface ICable24VForCeDataFactory
{
    Cable24VSmxForCe GetSensorModuleCabinetForCe(string smcId);
    IEnumerable<Cable24VSmxForCe> GetSensorModuleCabinetsForCe(string axisId);
    IEnumerable<Cable24VSmxForCe> GetSensorModuleExternalsForCe(string axisId);
    Cable24VTerminalModuleForCe GetTerminalModuleForCe(string terminalModuleId);
    IEnumerable<Cable24VTerminalModuleForCe> GetTerminalModulesForCe(string axisId);
    ICable24VConsumptionProviderForCe CreateConsumptionProviderForCe();
}

/// <summary>
/// Endpoint kinds for 24 V cabling; ControlUnit is first and is the default value.
/// </summary>
public enum EndpointTypeForCe24V
{
    ControlUnit, TerminalModule, Hub, Other
}
