using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IUlCableProperties"/> statistics. </summary>
public class UlCablePropertiesStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="UlCablePropertiesStatisticsModel"/> class. </summary>
  public UlCablePropertiesStatisticsModel(IUlCableProperties? cablePropertiesModel)
  {
    // A null cable returns early, so all fields keep their defaults, such as a length of 0 and a
    // conductor count of 0.
    if (cablePropertiesModel is null)
      return;

    ConductorType = cablePropertiesModel.ConductorType;
    // The terminal temperature rating is converted to an int and is stored under "CblTemp".
    MaximumCableTemperature = cablePropertiesModel.MaximumTerminalTemperature.ToInt();
    // The length is rounded to whole meters, although the property is a double.
    Length = cablePropertiesModel.Length.GetInt(Unit.Meter);
    NoOfLoadedConductorsInDuct = cablePropertiesModel.NoOfLoadedConductorsInDuct;
  }

  /// <summary> Gets or sets the conductor type. </summary>
  [JsonPropertyName("Mat")]
  public UlConductorType ConductorType { get; set; }
  /// <summary> Gets or sets the allowed cable temperature. </summary>
  [JsonPropertyName("CblTemp")]
  public int MaximumCableTemperature { get; set; }
  /// <summary> Gets or sets the cable length. </summary>
  [JsonPropertyName("Len")]
  public double Length { get; set; }
  /// <summary> Gets or sets the number of loads that are bundled. </summary>
  [JsonPropertyName("ConductorsInDuct")]
  public int NoOfLoadedConductorsInDuct { get; set; }
}
