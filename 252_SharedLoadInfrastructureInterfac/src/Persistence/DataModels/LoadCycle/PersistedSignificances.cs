/*
 * Stores one byte significance per load-cycle table column, each defaulting to 3, and
 * Newtonsoft.Json writes them in the declared Order.
 */
using Newtonsoft.Json;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle
{
  public sealed record PersistedSignificances
  {
    [JsonProperty(Order = 1)]
    public byte DurationSignificance { get; init; } = 3;

    [JsonProperty(Order = 2)]
    public byte EndSpeedSignificance { get; init; } = 3;

    [JsonProperty(Order = 3)]
    public byte StartTorqueSignificance { get; init; } = 3;

    [JsonProperty(Order = 4)]
    public byte EndTorqueSignificance { get; init; } = 3;

    [JsonProperty(Order = 5)]
    public byte StartAccelerationSignificance { get; init; } = 3;

    [JsonProperty(Order = 6)]
    public byte EndAccelerationSignificance { get; init; } = 3;

    /// <summary>
    /// A property missing from the JSON keeps its default of 3, because the initializer runs before
    /// deserialization fills values.
    /// </summary>
    [JsonProperty(Order = 7)]
    public byte MassInertiaSignificance { get; init; } = 3;
  }
}
