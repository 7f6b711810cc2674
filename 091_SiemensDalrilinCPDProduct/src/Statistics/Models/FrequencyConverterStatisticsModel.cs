using System.Text.Json.Serialization;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary> Model for <see cref="IFrequencyConverterModel"/> statistics. </summary>
internal class FrequencyConverterStatisticsModel
{
  /// <summary> Initializes a new instance of the <see cref="FrequencyConverterStatisticsModel"/> class.</summary>
  public FrequencyConverterStatisticsModel(ILineSideDevice? lineSideDevice, ICpdElectricalLoad electricalLoad)
  {
    // The line-side device may be null, and then the order number and source stay null; the
    // electrical load itself is not null-checked.
    this.MlfbInput = lineSideDevice?.Mlfb;
    // The type is only set when the load carries a drive load.
    this.BasicDevice = electricalLoad.SinamicsLoad?.SinamicsType;
    this.Source = lineSideDevice?.Source;
  }

  /// <summary> Gets or sets the Order number. </summary>
  [JsonPropertyName("Mlfb")]
  public string? MlfbInput { get; set; }

  /// <summary> Gets or sets the type. </summary>
  [JsonPropertyName("Type")]
  public string? BasicDevice { get; set; }

  /// <summary> Gets or sets the source. </summary>
  [JsonPropertyName("Src")]
  public string? Source { get; set; }
}
