/*
 * Immutable equipment identifier made of four optional parts that can be rendered as one string,
 * checked for its three required parts, and extended by a suffix on its last label.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects;

public sealed record EquipmentIdentifier(string Unit = "", string Location = "", string Label = "", string SubLabel = "")
{
  public string Unit { get; init; } = Unit;

  public string Location { get; init; } = Location;

  public string Label { get; init; } = Label;

  public string SubLabel { get; init; } = SubLabel;

  public string CombinedIdentifier()
  {
    if (string.IsNullOrEmpty(Unit) && string.IsNullOrEmpty(Location) && string.IsNullOrEmpty(Label) && !HasSubLabel)
      return string.Empty;

    // Empty parts keep their separators: Unit A, Location B and Label C give =A+B-C, and a
    // SubLabel D adds -D.
    var combinedId = $"={Unit}+{Location}-{Label}";
    return HasSubLabel
             ? $"{combinedId}-{SubLabel}"
             : combinedId;
  }

  public bool IsCompleteIdentifier() => !string.IsNullOrEmpty(Unit) && !string.IsNullOrEmpty(Location) && !string.IsNullOrEmpty(Label);

  public bool HasUnitOrLocation => !string.IsNullOrEmpty(Unit) || !string.IsNullOrEmpty(Location);

  public EquipmentIdentifier AddLabelSuffix(string extension)
  {
    // Returns a copy with the suffix on SubLabel when it is set, otherwise on Label.
    return !HasSubLabel
             ? this with { Label = Label + extension }
             : this with { SubLabel = SubLabel + extension };
  }

  private bool HasSubLabel => !string.IsNullOrEmpty(SubLabel);
}
