using System.Globalization;
using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IElectricalLoadUl"/> statistics. </summary>
public class ElectricalLoadUlStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="ElectricalLoadUlStatisticsModel"/> class.</summary>
  public ElectricalLoadUlStatisticsModel(IElectricalLoadUl? electricalLoad)
  {
    // A null load returns early and leaves every property at its default, so nothing here can
    // throw on a missing load.
    if (electricalLoad is null)
      return;

    LoadType = electricalLoad.LoadType.ToString();
    Location = electricalLoad.LoadLocation.ToString();
    Pole = electricalLoad.Pole.ToString();
    Manufacturer = electricalLoad.Manufacturer;
    OrderNumber = electricalLoad.OrderNumber;
    FlaCurrent = electricalLoad.CurrentFla.GetDouble(Unit.Ampere);
    // The efficiency factor is a fraction and is scaled to percent; a factor of 0.92 is stored as
    // 92.
    Efficiency = (double)electricalLoad.EfficiencyFactor * 100;
    // Power is kept as invariant-culture text with its unit, so it is null when the load has no
    // power value and does not depend on the machine's locale.
    Power = electricalLoad.Power?.AsString(CultureInfo.InvariantCulture, showSymbol: true);
    AmbienAirTemperature = electricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);

    // The cable model is only built when the load has an outside cable, so "Cbl" stays null
    // otherwise.
    if (electricalLoad.CableOutside != null)
      CableOutside = new UlCablePropertiesStatisticsModel(electricalLoad.CableOutside);
  }

  /// <summary> Gets or sets the type of the load. </summary>
  [JsonPropertyName("Type")]
  public string? LoadType { get; set; }

  /// <summary> Gets or sets the location of the load. </summary>
  [JsonPropertyName("Loc")]
  public string? Location { get; set; }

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
  [JsonPropertyName("FLA")]
  public double FlaCurrent { get; set; }

  /// <summary> Gets or sets the motor efficiency in percent. </summary>
  [JsonPropertyName("Eff")]
  public double Efficiency { get; set; }

  /// <summary> Gets or sets the motor rated power. </summary>
  [JsonPropertyName("P")]
  public string? Power { get; set; }

  /// <summary> Gets or sets the model for the outside motor cabling model. </summary>
  [JsonPropertyName("Cbl")]
  public UlCablePropertiesStatisticsModel? CableOutside { get; set; }
}
