/*
 * Computes count limits for servers from an area model. Usage counts server entries and all-in-one
 * bundles together, so both draw on one ceiling. Lean allows exactly one. Any other server kind
 * fixes default, minimum and maximum at two.
 */
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Servers
{
  public class ServersValuesCalculator : IValuesCalculator
  {
    private const int SingleCount = 1;
    private const int RedundantCount = 2;
    private readonly AreaModel _area;

    public ServersValuesCalculator( AreaModel area )
    {
      _area = area;
    }

    /// <inheritdoc />
    public int GetAvailableCount( int editCount )
    {
      int max = GetMaxCount();
      int count = GetCount();
      // Example: for a non-Lean kind with one server entry of count 2 being edited, 2 - 2 + 2 = 2.
      int result = max - count + editCount;
      return result;
    }

    /// <inheritdoc />
    public int GetCount()
    {
      // Bundle counts are included so that a bundle and a server cannot both fill the single Lean
      // slot.
      int result = _area.HardwareModel.Servers.Sum( s => s.Count ) +
                   _area.HardwareModel.AllInOneBundles.Sum( x => x.Count );

      return result;
    }

    /// <inheritdoc />
    public int GetDefaultCount()
    {
      ServerKind kind = _area.InfrastructureModel.ServerKind;

      if( kind == ServerKind.Lean )
        return SingleCount;

      return RedundantCount;
    }

    /// <inheritdoc />
    public int GetMaxCount()
    {
      ServerKind kind = _area.InfrastructureModel.ServerKind;

      if( kind == ServerKind.Lean )
        return SingleCount;

      int result = RedundantCount; // otherwise 2
      return result;
    }

    /// <inheritdoc />
    public int GetMinCount()
    {
      ServerKind kind = _area.InfrastructureModel.ServerKind;

      if( kind == ServerKind.Lean )
        return SingleCount;

      int result = RedundantCount; // otherwise 2
      return result;
    }
  }
}
