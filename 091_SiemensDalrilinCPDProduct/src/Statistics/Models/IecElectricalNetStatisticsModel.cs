using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IIecElectricalNetProperties"/> statistics. </summary>
public class IecElectricalNetStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="IecElectricalNetStatisticsModel"/> class.</summary>
  public IecElectricalNetStatisticsModel(IIecElectricalNetProperties? netProperties)
  {
    // A null net returns early, and the output then shows a 0 voltage, 0 Hz and AC set to false.
    if (netProperties is null)
      return;

    SystemConfiguration = netProperties.SystemConfiguration;
    Frequency = netProperties.Frequency.GetDouble(Unit.Hertz);
    // Only the lower bound of the nominal voltage range is recorded, in whole volts.
    NominalVoltage = netProperties.NominalVoltage.Minimum.GetInt(Unit.Volt);
    // Any voltage type other than AC is recorded as false.
    IsAC = netProperties.NominalVoltage.VoltageType == VoltageType.Ac;
  }

  /// <summary> Gets the system configuration. </summary>
  [JsonPropertyName("SysConf")]
  public SystemConfiguration SystemConfiguration { get; }
  /// <summary> Gets the electrical net frequency. </summary>
  [JsonPropertyName("Hz")]
  public double Frequency { get; }
  /// <summary> Gets the nominal voltage of the net. </summary>
  [JsonPropertyName("V")]
  public int NominalVoltage { get; }
  /// <summary> Gets a value indicating whether the net voltage is AC. </summary>
  [JsonPropertyName("AC")]
  public bool IsAC { get; }
}
