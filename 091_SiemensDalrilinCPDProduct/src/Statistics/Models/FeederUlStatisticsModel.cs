using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IFeederUl"/> statistics. </summary>
public class FeederUlStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="FeederUlStatisticsModel"/> class. </summary>
  public FeederUlStatisticsModel(IFeederUl? feeder)
  {
    // A null feeder returns early, which leaves the get-only strings and the cable model null in
    // the output.
    if (feeder is null)
      return;

    CableInside = new UlCablePropertiesStatisticsModel(feeder.CableInside);
    ConstructionType = feeder.ConstructionType;
    ConnectionType = feeder.ConnectionType;
    // The minimum voltage is converted to whole volts before joining, so an AC type with a minimum
    // of 120 V yields the voltage type's name followed directly by 120.
    ControlSupplyVoltage = $"{feeder.ControlSupplyVoltage.VoltageType}{feeder.ControlSupplyVoltage.Minimum.GetInt(Unit.Volt)}";
    CoordinationType = feeder.CoordinationType;
    OverloadProtection = feeder.OverloadProtection;
    StartType = feeder.StartType;
    TemperatureInsideCabinet = feeder.AirTemperatureInsideCabinet.GetDouble(Unit.DegreeCentiGrade);
  }

  /// <summary> Gets the motor start type of the feeder. </summary>
  [JsonPropertyName("Start")]
  public StartType StartType { get; }
  /// <summary> Gets the construction type of the feeder. </summary>
  [JsonPropertyName("ConstrType")]
  public UlConstructionType ConstructionType { get; set; }
  /// <summary> Gets the overload protection type of the feeder. </summary>
  [JsonPropertyName("Overld")]
  public CpdOverloadProtection OverloadProtection { get; }
  /// <summary> Gets the coordination type of the feeder. </summary>
  [JsonPropertyName("CoordType")]
  public CpdCoordinationType CoordinationType { get; }
  /// <summary> Gets the control supply voltage of the feeder. </summary>
  [JsonPropertyName("CtrlVolt")]
  public string ControlSupplyVoltage { get; }
  /// <summary> Gets the connection type of the feeder. </summary>
  [JsonPropertyName("ConnType")]
  public ConnectionType ConnectionType { get; }
  /// <summary> Gets the temperature inside the feeder. </summary>
  [JsonPropertyName("Temp")]
  public double TemperatureInsideCabinet { get; }
  /// <summary> Gets the inside cabling properties of the feeder. </summary>
  [JsonPropertyName("Cbl")]
  public UlCablePropertiesStatisticsModel CableInside { get; }
}
