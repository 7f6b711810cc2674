namespace Cyravex.Base.SelectionTool.Services;

/// <summary>
/// Keys for the placement and action-field properties of an area; Undefined is the last value.
/// </summary>
public enum AreaPropertyKeys
{
    X,
    Y,
    Width,
    Height,
    Orientation,
    SlotOrientation,
    SlotId,
    RackMargin,
    ActionFieldType,
    ActionFieldHexColor,
    ActionFieldUsable,
    ActionFieldProperty,
    Undefined,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    AvailableOnSlot,
    ColorHex,
    ColorPropertyName,
    Distance,
    GroupOrientation,
    HorizontalAdd,
    HorizontalOffset,
    IsUserUsable,
    SlotID,
    TypeAktionfeld,
    VerticalAdd,
    VerticalOffset
}
