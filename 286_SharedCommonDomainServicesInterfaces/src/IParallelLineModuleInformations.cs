namespace Shared.Common.DomainServices.Interfaces;

/// <summary>
/// Parallel connection info of the line modules of a DC link, taken from the configuration.
/// </summary>
public interface IParallelLineModuleInformations
{
    /// <summary>Number of line modules connected in parallel.</summary>
    int GetTotalLineModules();

    /// <summary>Number of VSM10 voltage sensing modules the configuration adds.</summary>
    int GetTotalVSM10Count();
}
