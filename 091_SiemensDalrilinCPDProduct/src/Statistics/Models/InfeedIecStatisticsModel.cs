using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IInfeedIec"/> statistics. </summary>
public class InfeedIecStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="InfeedIecStatisticsModel"/> class.</summary>
  public InfeedIecStatisticsModel(IInfeedIec? infeed)
  {
    // A null infeed returns early, which leaves the net model null and both short-circuit currents
    // at 0.
    if (infeed is null)
      return;

    IkMax = infeed.IkMax.GetDouble(Unit.Ampere);
    IkMin = infeed.IkMin.GetDouble(Unit.Ampere);
    // The net model is created even when the infeed's net is null; it then holds only defaults.
    ElectricalNet = new IecElectricalNetStatisticsModel(infeed.ElectricalNet);
  }

  /// <summary> Gets the electrical network the model is connected to. </summary>
  [JsonPropertyName("Net")]
  public IecElectricalNetStatisticsModel ElectricalNet { get; }
  /// <summary> Gets the maximum short-circuit current. </summary>
  [JsonPropertyName("IkMax")]
  public double IkMax { get; }
  /// <summary> Gets the minimum short-circuit current. </summary>
  [JsonPropertyName("IkMin")]
  public double IkMin { get; }
}
