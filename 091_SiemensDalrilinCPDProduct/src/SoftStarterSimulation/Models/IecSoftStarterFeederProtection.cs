using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models
{
  /// <inheritdoc />
  internal class IecSoftStarterFeederProtection : ISoftStarterFeederProtection
  {
    /// <inheritdoc />
    public SoftStarterFeederComponent ProtectionDevice { get; set; }

    /// <inheritdoc />
    public SoftStarterFeederComponent SemiConductorFuse { get; set; }

    /// <inheritdoc />
    public double MaxCurrent => double.NaN;

    /// <inheritdoc />
    public double ShortCircuitCapacity { get; set; }

    /// <inheritdoc />
    public IecSoftStarterFeederProtection()
    {
    }
  }
}
