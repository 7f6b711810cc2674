using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IIecCableProperties"/> statistics. </summary>
public class IecCablePropertiesStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="IecCablePropertiesStatisticsModel"/> class.</summary>
  public IecCablePropertiesStatisticsModel(IIecCableProperties? cablePropertiesModel)
  {
    // A null cable returns early, so all fields keep their defaults, such as a length of 0 and a
    // duct count of 0.
    if (cablePropertiesModel is null)
      return;

    ConductorMaterial = cablePropertiesModel.ConductorMaterial;
    IecInstallationMethod = cablePropertiesModel.IecInstallationMethod;
    Isolation = cablePropertiesModel.Isolation;
    // The length is rounded to whole meters, although the property is a double.
    Length = cablePropertiesModel.Length.GetInt(Unit.Meter);
    NoOfLoadsInDuct = cablePropertiesModel.NoOfLoadsInDuct;
  }

  /// <summary> Gets or sets the conductor material. </summary>
  [JsonPropertyName("Mat")]
  public ConductorMaterial ConductorMaterial { get; set; }
  /// <summary> Gets or sets the isolation type. </summary>
  [JsonPropertyName("Iso")]
  public Isolation Isolation { get; set; }
  /// <summary> Gets or sets the installation method. </summary>
  [JsonPropertyName("Install")]
  public IecInstallationMethod IecInstallationMethod { get; set; }
  /// <summary> Gets or sets the cable length. </summary>
  [JsonPropertyName("Len")]
  public double Length { get; set; }
  /// <summary> Gets or sets the number of loads that are bundled. </summary>
  [JsonPropertyName("LoadsInDuct")]
  public int NoOfLoadsInDuct { get; set; }
}
