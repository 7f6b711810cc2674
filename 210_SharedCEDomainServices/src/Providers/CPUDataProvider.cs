using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;

namespace Shared.CE.DomainServices.Providers;

/// <summary>
/// Provides information about cpu control units.
/// </summary>
/// <seealso cref="ICPUDataProvider" />
public class CPUDataProvider : ICPUDataProvider
{
  #region Fields
  private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;
  #endregion

  #region Constructor
  /// <summary>
  /// Initializes a new instance of the <see cref="CPUDataProvider"/> class.
  /// </summary>
  /// <param name="dBAdapterForControlElectronics">The dB adapter for interacting with the database.</param>
  public CPUDataProvider(IDBAdapterForControlElectronics dBAdapterForControlElectronics)
  {
    _dbAdapterForControlElectronics = dBAdapterForControlElectronics;
  }
  #endregion

  #region Public Methods
  /// <inheritdoc/>
  public IList<string> GetSupportedCPUsMLFB()
  {
    return _dbAdapterForControlElectronics.GetSupportedCPUsMLFB();
  }

  /// <inheritdoc/>
  public int? GetCPUSeriesId(string? orderNumber, string? cncSoftware)
  {
    // A missing order number yields no series id without touching the database, and cncSoftware is
    // then ignored.
    if (orderNumber == null)
    {
      return null;
    }

    // Null when the database has no CPU data for this order number and software pair.
    return _dbAdapterForControlElectronics.GetCentralProcessingUnitData(orderNumber, cncSoftware)?.SeriesId;
  }
  #endregion
}
