using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Providers;

/// <summary>
/// Provides information about btss cps.
/// </summary>
/// <seealso cref="ITerminalModuleProvider" />
public class TerminalModuleProvider : ITerminalModuleProvider
{
  #region Fields
  private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;
  #endregion

  #region Constructor
  /// <summary>
  /// Initializes a new instance of the <see cref="TerminalModuleProvider"/> class.
  /// </summary>
  /// <param name="dBAdapterForControlElectronics">The dB adapter for interacting with the database.</param>
  public TerminalModuleProvider(IDBAdapterForControlElectronics dBAdapterForControlElectronics)
  {
    _dbAdapterForControlElectronics = dBAdapterForControlElectronics;
  }
  #endregion

  #region Public Methods
  /// <inheritdoc/>
  public IList<TerminalModule> GetSupportedTerminalModules(int? cpuSeriesId, int controlUnitId)
  {
    var terminalModules = new List<TerminalModule>();

    // Zero or negative control unit ids return an empty list and skip the database query.
    if (controlUnitId <= 0)
    {
      return terminalModules;
    }

    var supportedTerminalModules = _dbAdapterForControlElectronics
        .GetSupportedTerminalModules(cpuSeriesId, controlUnitId).Select(x => x.TerminalModuleName);

    foreach (var supportedTerminalModule in supportedTerminalModules)
    {
      // Names that do not parse as a TerminalModule value are dropped silently, so the result can
      // be shorter than the database list.
      if (Enum.TryParse(supportedTerminalModule, out TerminalModule terminalModule))
      {
        terminalModules.Add(terminalModule);
      }
    }

    return terminalModules;
  }
  #endregion
}
