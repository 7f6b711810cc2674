using System;
using Siemens.Sizer.Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
/// Maps each winding option to its text key. Unlike the other mappers, an unlisted value throws.
/// </summary>
public static class WindingsSelectionEnumExtension
{
    public static string GetTextId(this WindingsSelection selection)
    {
        // AnyWinding returns "<WindingsSelection>", not an ID_ key. Every other listed member maps
        // by name, for example Winding400VD gives ID_Winding_400VD. The arm order does not affect
        // the result.
        return (selection switch
               {
                   WindingsSelection.AnyWinding => "<WindingsSelection>",
                   WindingsSelection.Winding200VD => "ID_Winding_200VD",
                   WindingsSelection.Winding220VD => "ID_Winding_220VD",
                   WindingsSelection.Winding230VS => "ID_Winding_230VS",
                   WindingsSelection.Winding230VD => "ID_Winding_230VD",
                   WindingsSelection.Winding240VD => "ID_Winding_240VD",
                   WindingsSelection.Winding254VD => "ID_Winding_254VD",
                   WindingsSelection.Winding330VD => "ID_Winding_330VD",
                   WindingsSelection.Winding345VS => "ID_Winding_345VS",
                   WindingsSelection.Winding380VS => "ID_Winding_380VS",
                   WindingsSelection.Winding380VD => "ID_Winding_380VD",
                   WindingsSelection.Winding400VS => "ID_Winding_400VS",
                   WindingsSelection.Winding400VD => "ID_Winding_400VD",
                   WindingsSelection.Winding415VS => "ID_Winding_415VS",
                   WindingsSelection.Winding415VD => "ID_Winding_415VD",
                   WindingsSelection.Winding440VS => "ID_Winding_440VS",
                   WindingsSelection.Winding440VD => "ID_Winding_440VD",
                   WindingsSelection.Winding460VS => "ID_Winding_460VS",
                   WindingsSelection.Winding460VD => "ID_Winding_460VD",
                   WindingsSelection.Winding480VS => "ID_Winding_480VS",
                   WindingsSelection.Winding480VD => "ID_Winding_480VD",
                   WindingsSelection.Winding500VS => "ID_Winding_500VS",
                   WindingsSelection.Winding500VD => "ID_Winding_500VD",
                   WindingsSelection.Winding550VS => "ID_Winding_550VS",
                   WindingsSelection.Winding550VD => "ID_Winding_550VD",
                   WindingsSelection.Winding575VS => "ID_Winding_575VS",
                   WindingsSelection.Winding575VD => "ID_Winding_575VD",
                   WindingsSelection.Winding660VS => "ID_Winding_660VS",
                   WindingsSelection.Winding690VS => "ID_Winding_690VS",
                   WindingsSelection.Winding660VD => "ID_Winding_660VD",
                   WindingsSelection.Winding690VD => "ID_Winding_690VD",
                   _ => throw new ArgumentOutOfRangeException(nameof(selection), selection, null)
               });
    }
}
