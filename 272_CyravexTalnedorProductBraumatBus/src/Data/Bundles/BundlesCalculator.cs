/*
 * Computes count limits for bundle entries from an area model. Current usage is the summed counts
 * of PCUs and all-in-one bundles. The ceiling depends on the server kind and the configured PCU
 * number. The available count subtracts usage from the ceiling and adds back the entry being
 * edited.
 */
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  public class BundlesCalculator : IValuesCalculator
  {
    private const int SingleCount = 1;
    private const int OthersPcusCount = 16;
    private readonly AreaModel _area;

    public BundlesCalculator( AreaModel area )
    {
      _area = area;
    }

    /// <inheritdoc />
    public int GetAvailableCount( int editCount )
    {
      int max = GetMaxCount();
      int count = GetCount();
      // Example: max 16, current count 10, editing an entry of 3 gives 16 - 10 + 3 = 9.
      int result = max - count + editCount;
      return result;
    }

    /// <inheritdoc />
    public int GetCount()
    {
      int result = _area.HardwareModel.Pcus.Sum( c => c.Count ) +
                   _area.HardwareModel.AllInOneBundles.Sum( x => x.Count );
      return result;
    }

    /// <inheritdoc />
    public int GetDefaultCount()
    {
      return SingleCount;
    }

    /// <inheritdoc />
    public int GetMaxCount()
    {
      int entryForNonLeanServer = _area.InfrastructureModel.ServerKind == ServerKind.Lean
        ? SingleCount
        : OthersPcusCount;

      int existing = _area.InfrastructureModel.NumberPcus;
      // Caps the value at the configured PCU number. Lean with 4 PCUs gives 1, another kind with 4
      // gives 4, and another kind with 20 gives 16.
      int result = entryForNonLeanServer <= existing ? entryForNonLeanServer : existing;
      return result;
    }

    /// <inheritdoc />
    public int GetMinCount()
    {
      return SingleCount;
    }
  }
}
