using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IFeederIec"/> statistics. </summary>
public class FeederIecStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="FeederIecStatisticsModel"/> class. </summary>
  public FeederIecStatisticsModel(IFeederIec? feeder)
  {
    // A null feeder returns early, which leaves the get-only strings and the cable model null in
    // the output.
    if (feeder is null)
      return;

    // The cable model is always created for a present feeder, even when the feeder has no inside
    // cable; in that case the model keeps its defaults.
    CableInside = new IecCablePropertiesStatisticsModel(feeder.CableInside);
    ConnectionType = feeder.ConnectionType;
    // The voltage type and minimum voltage are joined with no separator, so the result takes the
    // minimum value's own text form.
    ControlCircuitVoltage = $"{feeder.ControlSupplyVoltage.VoltageType}{feeder.ControlSupplyVoltage.Minimum}";
    CoordinationType = feeder.CoordinationType;
    OverloadClass = feeder.OverloadClass;
    OverloadProtection = feeder.OverloadProtection;
    ProtectionType = feeder.ProtectionType;
    StartType = feeder.StartType;
    SwitchingTechnology = feeder.SwitchingTechnology.ToString();
    // The inside-cabinet temperature is kept as a double, unlike the load models, which round the
    // temperature to an int.
    TemperatureInsideCabinet = feeder.AirTemperatureInsideCabinet.GetDouble(Unit.DegreeCentiGrade);
  }

  /// <summary> Gets the inside cabling properties of the feeder. </summary>
  [JsonPropertyName("Cbl")]
  public IecCablePropertiesStatisticsModel CableInside { get; }
  /// <summary> Gets the connection type of the feeder. </summary>
  [JsonPropertyName("ConnType")]
  public ConnectionType ConnectionType { get; }
  /// <summary> Gets the control supply voltage of the feeder. </summary>
  [JsonPropertyName("CtrlVolt")]
  public string ControlCircuitVoltage { get; }
  /// <summary> Gets the coordination type of the feeder. </summary>
  [JsonPropertyName("CoordType")]
  public CpdCoordinationType CoordinationType { get; }
  /// <summary> Gets the overload class of the feeder. </summary>
  [JsonPropertyName("Class")]
  public CpdOverloadClass OverloadClass { get; }
  /// <summary> Gets the overload protection type of the feeder. </summary>
  [JsonPropertyName("Overld")]
  public CpdOverloadProtection OverloadProtection { get; }
  /// <summary> Gets the protection type of the feeder. </summary>
  [JsonPropertyName("Protct")]
  public ProtectionType ProtectionType { get; }
  /// <summary> Gets the motor start type of the feeder. </summary>
  [JsonPropertyName("Start")]
  public StartType StartType { get; }
  /// <summary> Gets the switching technology of the feeder. </summary>
  [JsonPropertyName("SwitchTech")]
  public string SwitchingTechnology { get; set; }
  /// <summary> Gets the temperature inside the feeder. </summary>
  [JsonPropertyName("Temp")]
  public double TemperatureInsideCabinet { get; }
}
