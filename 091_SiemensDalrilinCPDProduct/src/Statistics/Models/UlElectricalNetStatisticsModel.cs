using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IUlElectricalNetProperties"/> statistics. </summary>
public class UlElectricalNetStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="UlElectricalNetStatisticsModel"/> class. </summary>
  public UlElectricalNetStatisticsModel(IUlElectricalNetProperties? netProperties)
  {
    // A null net returns early, which leaves the configuration and voltage strings null and the
    // frequency at 0.
    if (netProperties is null)
      return;

    // The configuration is stored as text, unlike the IEC net model, which stores the enum value.
    SystemConfiguration = netProperties.SystemConfiguration.ToString();
    Frequency = netProperties.Frequency.GetDouble(Unit.Hertz);
    // The whole nominal voltage is stored through its ToString form, not only the minimum in volts
    // as the IEC model does.
    NominalVoltage = netProperties.NominalVoltage.ToString();
    // The inside and outside standards are stored separately, since the two may differ.
    ElectricalStandardInsideCabinet = netProperties.ElectricalStandardInsideCabinet;
    ElectricalStandardOutsideCabinet = netProperties.ElectricalStandardOutsideCabinet;
  }

  /// <summary> Gets the system configuration. </summary>
  [JsonPropertyName("SysConf")]
  public string SystemConfiguration { get; }
  /// <summary> Gets the electrical net frequency. </summary>
  [JsonPropertyName("Hz")]
  public double Frequency { get; }
  /// <summary> Gets the nominal voltage of the net. </summary>
  [JsonPropertyName("V")]
  public string NominalVoltage { get; }
  /// <summary> Gets or sets the electrical standard outside the cabinet. </summary>
  [JsonPropertyName("StdOut")]
  public Standard ElectricalStandardOutsideCabinet { get; set; }
  /// <summary> Gets or sets the electrical standard inside the cabinet. </summary>
  [JsonPropertyName("StdIn")]
  public Standard ElectricalStandardInsideCabinet { get; set; }
}
