using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Provides the terminal modules of a device for the DRIVE-CLiQ arrangement.
/// </summary>
public interface ITerminalModuleProviderForDQ : ICloneable<ITerminalModuleProviderForDQ>
{
    IEnumerable<TerminalModuleForDQ> ProvideTerminalModules();
}
