/*
 * Immutable record for a terminal module on the 24 V supply: its owning control unit, identity,
 * own consumption, module type and attached Smx24V items. A copy constructor backs cloning.
 * Equality is replaced with field-wise comparison, using a tolerance compare for consumption and a
 * sequence compare for Smes.
 */
using JetBrains.Annotations;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.CE.DomainModel.ControlElectronics24V;

public sealed record TerminalModule24V :
  ICloneable<TerminalModule24V>,
  IConsumer24V,
  IEquatable<TerminalModule24V>,
  ISub24VConsumerHolder
{
  public string ControlUnitId { get; [UsedImplicitly] init; } = string.Empty;
  public string Id { get; [UsedImplicitly] init; } = string.Empty;
  public string OrderNumber { get; [UsedImplicitly] init; } = string.Empty;
  public string Name { get; [UsedImplicitly] init; } = string.Empty;
  public double OwnConsumption { get; [UsedImplicitly] init; } = default;
  public TerminalModule TerminalModuleType { get; [UsedImplicitly] init; } = default;

  public IReadOnlyList<Smx24V> Smes { get; [UsedImplicitly] init; } = Array.Empty<Smx24V>();

  public TerminalModule24V() { }

  /// <summary>
  /// Accepts null: every property then falls back to an empty string, zero, default or an empty
  /// array. Smes is rebuilt as a new array from CloneEnumerable.
  /// </summary>
  public TerminalModule24V(TerminalModule24V other)
  {
    ControlUnitId = other?.ControlUnitId ?? string.Empty;
    Id = other?.Id ?? string.Empty;
    OrderNumber = other?.OrderNumber ?? string.Empty;
    Name = other?.Name ?? string.Empty;
    OwnConsumption = other?.OwnConsumption ?? 0;
    TerminalModuleType = other?.TerminalModuleType ?? default;
    Smes = other?.Smes.CloneEnumerable()?.ToArray() ?? Array.Empty<Smx24V>();
  }
  /// <summary>
  /// In a record, `with` calls this user-declared copy constructor, so a clone also gets a new Smes
  /// array.
  /// </summary>
  TerminalModule24V ICloneable<TerminalModule24V>.Clone() => this with { };

  /// <summary>
  /// In a sealed record an explicit EqualityContract must be private. The Equals below does not
  /// consult it.
  /// </summary>
  private Type EqualityContract => typeof(TerminalModule24V);
  /// <summary>
  /// OwnConsumption goes through Double.IsEqual rather than ==, and Smes through SequenceEqualSafe.
  /// Reference equality of the list is not required.
  /// </summary>
  public bool Equals(TerminalModule24V? other) =>
    other is not null
    && ControlUnitId == other.ControlUnitId
    && Id == other.Id
    && OrderNumber == other.OrderNumber
    && Name == other.Name
    && Double.IsEqual(OwnConsumption, other.OwnConsumption)
    && TerminalModuleType == other.TerminalModuleType
    && Smes.SequenceEqualSafe(other.Smes);

  /// <summary>
  /// Smes contributes one combined hash from GetEnumerableHashCode rather than the list reference.
  /// </summary>
  public override int GetHashCode()
  {
    var hc = new HashCode();
    hc.Add(ControlUnitId);
    hc.Add(Id);
    hc.Add(OrderNumber);
    hc.Add(Name);
    hc.Add(OwnConsumption);
    hc.Add(TerminalModuleType);
    hc.Add(Smes.GetEnumerableHashCode());
    return hc.ToHashCode();
  }
}
