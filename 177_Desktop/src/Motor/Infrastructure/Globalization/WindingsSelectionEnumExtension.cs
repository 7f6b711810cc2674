/*
 * Maps each WindingsSelection value to the text ID for its winding voltage label. Unlike the
 * sibling extensions, an unmapped value throws instead of returning a placeholder.
 */
using System;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

public static class WindingsSelectionEnumExtension
{
    /// <summary>
    /// The member name gives the ID directly: the number is the voltage, and the suffix _s or _d
    /// becomes "VS" or "VD". For example, Winding_400_d gives "ID_Winding_400VD" and Winding_230_s
    /// gives "ID_Winding_230VS". Some voltages exist only in one form; 200 appears only with _d,
    /// for example.
    /// </summary>
    public static string GetTextId(this WindingsSelection selection)
    {
        // UNKNOWN returns the literal "<WindingsSelection>" as a visible placeholder rather than
        // an ID. Any value with no arm, such as a new member or a cast integer, throws
        // ArgumentOutOfRangeException, so adding a member to the enum requires adding an arm here.
        // The arms are constant patterns, so their order has no effect on the result.
        return (selection switch
               {
                   WindingsSelection.UNKNOWN => "<WindingsSelection>",
                   WindingsSelection.Winding_200_d => "ID_Winding_200VD",
                   WindingsSelection.Winding_220_d => "ID_Winding_220VD",
                   WindingsSelection.Winding_230_s => "ID_Winding_230VS",
                   WindingsSelection.Winding_230_d => "ID_Winding_230VD",
                   WindingsSelection.Winding_240_d => "ID_Winding_240VD",
                   WindingsSelection.Winding_254_d => "ID_Winding_254VD",
                   WindingsSelection.Winding_330_d => "ID_Winding_330VD",
                   WindingsSelection.Winding_345_s => "ID_Winding_345VS",
                   WindingsSelection.Winding_380_s => "ID_Winding_380VS",
                   WindingsSelection.Winding_380_d => "ID_Winding_380VD",
                   WindingsSelection.Winding_400_s => "ID_Winding_400VS",
                   WindingsSelection.Winding_400_d => "ID_Winding_400VD",
                   WindingsSelection.Winding_415_s => "ID_Winding_415VS",
                   WindingsSelection.Winding_415_d => "ID_Winding_415VD",
                   WindingsSelection.Winding_440_s => "ID_Winding_440VS",
                   WindingsSelection.Winding_440_d => "ID_Winding_440VD",
                   WindingsSelection.Winding_460_s => "ID_Winding_460VS",
                   WindingsSelection.Winding_460_d => "ID_Winding_460VD",
                   WindingsSelection.Winding_480_s => "ID_Winding_480VS",
                   WindingsSelection.Winding_480_d => "ID_Winding_480VD",
                   WindingsSelection.Winding_500_s => "ID_Winding_500VS",
                   WindingsSelection.Winding_500_d => "ID_Winding_500VD",
                   WindingsSelection.Winding_550_s => "ID_Winding_550VS",
                   WindingsSelection.Winding_550_d => "ID_Winding_550VD",
                   WindingsSelection.Winding_575_s => "ID_Winding_575VS",
                   WindingsSelection.Winding_575_d => "ID_Winding_575VD",
                   WindingsSelection.Winding_660_s => "ID_Winding_660VS",
                   WindingsSelection.Winding_690_s => "ID_Winding_690VS",
                   WindingsSelection.Winding_660_d => "ID_Winding_660VD",
                   WindingsSelection.Winding_690_d => "ID_Winding_690VD",
                   _ => throw new ArgumentOutOfRangeException(nameof(selection), selection, null)
               });
    }
}
