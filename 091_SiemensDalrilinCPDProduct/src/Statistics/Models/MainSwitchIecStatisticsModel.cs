using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IMainSwitchIec"/> statistics. </summary>
public class MainSwitchIecStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="MainSwitchIecStatisticsModel"/> class. </summary>
  public MainSwitchIecStatisticsModel(IMainSwitchIec? mainSwitchIec)
  {
    // A null switch leaves every property at its default: false flags, 0 A currents, a null order
    // number and 0 poles.
    if (mainSwitchIec != null)
    {
      CalculateFeedersTotalCurrentAutomatically = mainSwitchIec.CalculateFeedersTotalCurrentAutomatically;
      CalculateMainSwitchRatedCurrentAutomatically = mainSwitchIec.CalculateMainSwitchRatedCurrentAutomatically;
      // A missing total or rated current is recorded as 0 A, which cannot be told apart from a
      // real zero.
      FeedersTotalCurrent = mainSwitchIec.FeedersTotalCurrent?.GetDouble(Unit.Ampere) ?? 0;
      MainSwitchRatedCurrent = mainSwitchIec.MainSwitchRatedCurrent?.GetDouble(Unit.Ampere) ?? 0;
      // The order number is only present when a device has been selected.
      Mlfb = mainSwitchIec.SelectedMainSwitchDeviceProperties?.OrderNumber;
      SwitchTypeMain = mainSwitchIec.SwitchTypeMain;
      NumberOfPoles = mainSwitchIec.NumberOfPoles;
    }
  }

  /// <summary> Gets a value indicating whether the current should be calculated automatically. </summary>
  [JsonPropertyName("IsAutoSumCurrent")]
  public bool CalculateFeedersTotalCurrentAutomatically { get; }
  /// <summary> Gets a value indicating whether the current should be calculated automatically. </summary>
  [JsonPropertyName("IsAutoRatedCurrent")]
  public bool CalculateMainSwitchRatedCurrentAutomatically { get; }
  /// <summary> Gets the total current of the feeders. </summary>
  [JsonPropertyName("SumCurrent")]
  public double FeedersTotalCurrent { get; }
  /// <summary> Gets the rated current of the main switch. </summary>
  [JsonPropertyName("RatedCurrent")]
  public double MainSwitchRatedCurrent { get; }
  /// <summary> Gets the equipment number of the main switch. </summary>
  [JsonPropertyName("Mlfb")]
  public string? Mlfb { get; }
  /// <summary> Gets the switch type of the main switch. </summary>
  [JsonPropertyName("SwitchType")]
  public MainSwitchType SwitchTypeMain { get; }
  /// <summary> Gets the number of poles. </summary>
  [JsonPropertyName("PolesNr")]
  public int NumberOfPoles { get; }
}
