// Orientations and alignments of graphic areas and racks (missing from the first commit; the names are the ones their callers use).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

/// <summary>Direction in which the slots of a rack run.</summary>
public enum SlotOrientations
{
    Vertical,
    Horizontal
}

/// <summary>Placement of a sub area in its parent graphic; read from the graphic area properties by name.</summary>
public enum AreaOrientations
{
    Vertical,
    Horizontal,
    BottomRight
}

public enum SubImageHorizontalAlignment
{
    Left,
    Center,
    Right
}

public enum SubImageVerticalAlignment
{
    Top,
    Center,
    Bottom
}

/// <summary>Kind of an action field of a graphic; read from the graphic area property "TypeAktionfeld" by name.</summary>
public enum ActionFieldsTypes
{
    Undefined,
    BackplaneBusPort,
    ColorActionField
}
