using System.Text.Json.Serialization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="ILoadGroupCb"/> statistics. </summary>
public class LoadgroupProtectorStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="LoadgroupProtectorStatisticsModel"/> class. </summary>
  public LoadgroupProtectorStatisticsModel(ILoadGroupCb loadgroupProtector)
  {
    // A null protector leaves every property at its default, so "Cbl" becomes null instead of an
    // empty cable model.
    if (loadgroupProtector != null)
    {
      CalculateLoadGroupCbRatedCurrentAutomatically = loadgroupProtector.CalculateLoadGroupCbRatedCurrentAutomatically;
      // Missing currents are recorded as 0 A, which makes "not set" look the same as an actual
      // zero.
      FeedersTotalCurrent = loadgroupProtector.FeedersTotalCurrent?.GetDouble(Unit.Ampere) ?? 0;
      LoadGroupCbRatedCurrent = loadgroupProtector.LoadGroupCbRatedCurrent?.GetDouble(Unit.Ampere) ?? 0;
      // The order number is only present when a device has been selected.
      Mlfb = loadgroupProtector.SelectedLoadGroupCbDeviceProperties?.OrderNumber;
      ConnectionType = loadgroupProtector.ConnectionType;
      SwitchType = loadgroupProtector.SwitchTypeLoadGroup;
      // The IEC cable model is used for the inside cabinet cable, and it handles a null cable by
      // keeping defaults.
      CableInside = new IecCablePropertiesStatisticsModel(loadgroupProtector.CableCharactersticsInsideCabinet);
      // The temperature is rounded to whole degrees Celsius.
      TemperatureInsideCabinet = loadgroupProtector.TemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
    }
  }

  /// <summary> Gets or sets the temperature inside the loadgroup protector. </summary>
  [JsonPropertyName("Temp")]
  public int TemperatureInsideCabinet { get; set; }

  /// <summary> Gets a value indicating whether the current should be calculated automatically. </summary>
  [JsonPropertyName("IsAutoRatedCurrent")]
  public bool CalculateLoadGroupCbRatedCurrentAutomatically { get; }
  /// <summary> Gets the total current of the feeders. </summary>
  [JsonPropertyName("SumCurrent")]
  public double FeedersTotalCurrent { get; }
  /// <summary> Gets the rated current of the loadgroup protector. </summary>
  [JsonPropertyName("RatedCurrent")]
  public double LoadGroupCbRatedCurrent { get; }
  /// <summary> Gets the equipment number of the loadgroup protector. </summary>
  [JsonPropertyName("Mlfb")]
  public string? Mlfb { get; }
  /// <summary> Gets the inside cabling properties of the loadgroup protector. </summary>
  [JsonPropertyName("Cbl")]
  public IecCablePropertiesStatisticsModel CableInside { get;  }
  /// <summary> Gets or sets the cabling type of the loadgroup protector. </summary>
  [JsonPropertyName("ConnType")]
  public ConnectionType ConnectionType { get; set; }
  /// <summary> Gets the switch type of the loadgroup protector. </summary>
  [JsonPropertyName("SwitchType")]
  public LoadGroupCbType SwitchType { get; }
}
