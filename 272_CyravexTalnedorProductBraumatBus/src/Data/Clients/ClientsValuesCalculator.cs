/*
 * Computes count limits for client PCs from an area model. Usage is the sum of client counts, the
 * ceiling is the smaller of two infrastructure limits, and default and minimum are one.
 */
using System;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Clients
{
  public class ClientsValuesCalculator : IValuesCalculator
  {
    private const int SingleCount = 1;
    private readonly AreaModel _area;

    public ClientsValuesCalculator( AreaModel area )
    {
      _area = area;
    }

    /// <inheritdoc />
    public int GetAvailableCount( int editCount )
    {
      int max = GetMaxCount();
      int count = GetCount();
      // Adds the edited entry back so it does not count against itself. Example: 7 - 5 + 2 = 4.
      int result = max - count + editCount;
      return result;
    }

    /// <inheritdoc />
    public int GetCount()
    {
      return _area.HardwareModel.Clients.Sum( c => c.Count );
    }

    /// <inheritdoc />
    public int GetDefaultCount()
    {
      return SingleCount;
    }

    /// <inheritdoc />
    public int GetMaxCount()
    {
      int maxPlcCount = _area.InfrastructureModel.MaxNumberOfClients;
      int maxTerminalCount = _area.InfrastructureModel.NumberClientsSingleArea +
                             _area.InfrastructureModel.NumberClientsMultiArea;
      // Example: MaxNumberOfClients 10 with 4 single-area and 3 multi-area clients gives min(10,
      // 7) = 7.
      int result = Math.Min( maxPlcCount, maxTerminalCount );
      return result;
    }

    /// <inheritdoc />
    public int GetMinCount()
    {
      return SingleCount;
    }
  }
}
