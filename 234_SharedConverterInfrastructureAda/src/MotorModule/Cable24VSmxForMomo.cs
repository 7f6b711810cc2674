namespace Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;

/// <summary>
/// SMX Cable 24V.
/// </summary>
/// <param name="Id">SinamicsIntegratedAccessories id.</param>
/// <param name="Name">SinamicsIntegratedAccessories name.</param>
/// <param name="OrderNumber">SinamicsIntegratedAccessories order number.</param>
/// <param name="AxisId">Id of consuming Axis describing data.</param>
public sealed record Cable24VSmxForMomo(string Id, string Name, string OrderNumber, string AxisId);
