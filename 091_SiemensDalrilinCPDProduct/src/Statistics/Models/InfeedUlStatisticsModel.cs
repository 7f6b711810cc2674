using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IInfeedUl"/> statistics. </summary>
public class InfeedUlStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="InfeedUlStatisticsModel"/> class.</summary>
  public InfeedUlStatisticsModel(IInfeedUl? infeed)
  {
    // A null infeed returns early, which leaves the net model null and the short-circuit current
    // at 0.
    if (infeed is null)
      return;

    IkMax = infeed.IkMax.GetDouble(Unit.Ampere);
    // The net model is created even when the infeed's net is null; it then holds only defaults.
    ElectricalNet = new UlElectricalNetStatisticsModel(infeed.ElectricalNet);
  }

  /// <summary> Gets the electrical network the model is connected to. </summary>
  [JsonPropertyName("Net")]
  public UlElectricalNetStatisticsModel ElectricalNet { get; }
  /// <summary> Gets the maximum short-circuit current. </summary>
  [JsonPropertyName("IkMax")]
  public double IkMax { get; }
}
