using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the terminal module provider of a control unit for the DRIVE-CLiQ arrangement
/// (null for an unknown device).
/// </summary>
public interface ITerminalModuleProviderForDQFactory
{
    ITerminalModuleProviderForDQ CreateTerminalModuleProviderForDQ(string deviceId);
}
