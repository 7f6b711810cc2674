using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.DCLink.UI.Backend.Models;

/// <summary>
/// Device details model for the 24 V supply of the system.
/// </summary>
public sealed record DeviceDetailsModelFor24V
{
  /// <summary>
  /// Represents a sub consumer with its name and numeric output value corresponds to its current.
  /// </summary>
  public sealed record SubConsumer(string Name, NumericOutputValue Value);

  /// <summary>
  /// Group index used for list item sorting.
  /// </summary>
  public required string GroupName { get; init; }

  /// <summary>
  /// Name of the device.
  /// </summary>
  public required string DeviceName { get; init; }

  /// <summary>
  /// Consumption of the device / total current
  /// </summary>
  public required NumericOutputValue Consumption { get; init; }

  /// <summary>
  /// A enumerable list of sub consumers with their current.
  /// </summary>
  public required IEnumerable<SubConsumer> SubConsumersWithConsumption { get; init; }
}
