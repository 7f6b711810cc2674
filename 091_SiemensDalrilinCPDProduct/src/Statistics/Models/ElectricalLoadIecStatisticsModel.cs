using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IElectricalLoadIec"/> statistics. </summary>
public class ElectricalLoadIecStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="ElectricalLoadIecStatisticsModel"/> class.</summary>
  public ElectricalLoadIecStatisticsModel(IElectricalLoadIec? electricalLoad)
  {
    // A null load returns early and leaves every property at its default, so the snapshot
    // serializes with null strings and zero numbers rather than throwing.
    if (electricalLoad is null)
      return;

    // Enum values are stored as their names, so renaming an enum member changes the recorded
    // statistics value.
    LoadType = electricalLoad.LoadType.ToString();
    Location = electricalLoad.LoadLocation.ToString();

    UtilizationCategory = electricalLoad.IECUtilizationCategory.ToString();
    MotorEfficiencyClass = electricalLoad.MotorEfficiencyClass.ToString();
    OperatingMode = electricalLoad.OperatingMode.ToString();
    Pole = electricalLoad.Pole.ToString();
    Manufacturer = electricalLoad.Manufacturer;
    OrderNumber = electricalLoad.OrderNumber;
    // Current is recorded in amperes and power in kilowatts; for example a 7.5 kW motor is stored
    // as 7.5 under the key "kW".
    Current = electricalLoad.Current.GetDouble(Unit.Ampere);
    Power = electricalLoad.Power.GetDouble(Unit.KiloWatt);
    // The outside-cabinet air temperature is read as whole degrees Celsius.
    AmbienAirTemperature = electricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);

    // The cable model is only built when the load has an outside cable, so "Cbl" stays null
    // otherwise.
    if (electricalLoad.CableOutside != null)
      CableOutside = new IecCablePropertiesStatisticsModel(electricalLoad.CableOutside);
  }

  /// <summary> Gets or sets the type of the load. </summary>
  [JsonPropertyName("Type")]
  public string? LoadType { get; set; }

  /// <summary> Gets or sets the location of the load. </summary>
  [JsonPropertyName("Loc")]
  public string? Location { get; set; }

  /// <summary> Gets or sets the utilization category of the load. </summary>
  [JsonPropertyName("UtilCat")]
  public string? UtilizationCategory { get; set; }

  /// <summary> Gets or sets the motor efficiency class of the load. </summary>
  [JsonPropertyName("EffCls")]
  public string? MotorEfficiencyClass { get; set; }

  /// <summary> Gets or sets the operating mode of the load. </summary>
  [JsonPropertyName("OpMode")]
  public string? OperatingMode { get; set; }

  /// <summary> Gets or sets the pole number of the load. </summary>
  [JsonPropertyName("Pole")]
  public string? Pole { get; set; }

  /// <summary> Gets or sets the manufacturer of the load. </summary>
  [JsonPropertyName("Mfr")]
  public string? Manufacturer { get; set; }

  /// <summary> Gets or sets the order number of the load. </summary>
  [JsonPropertyName("OrdNum")]
  public string? OrderNumber { get; set; }

  /// <summary> Gets or sets the temperature around the motor. </summary>
  [JsonPropertyName("Temp")]
  public int AmbienAirTemperature { get; set; }

  /// <summary> Gets or sets the motor rated current. </summary>
  [JsonPropertyName("A")]
  public double Current { get; set; }

  /// <summary> Gets or sets the motor rated power. </summary>
  [JsonPropertyName("kW")]
  public double Power { get; set; }

  /// <summary> Gets or sets the model for the outside motor cabling model. </summary>
  [JsonPropertyName("Cbl")]
  public IecCablePropertiesStatisticsModel? CableOutside { get; set; }
}
