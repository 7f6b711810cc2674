/*
 * Turns bound values into display text according to the converter parameter. "Enum" passes the
 * value itself to the base program text converter. "Description" passes a text id built from the
 * value's type name and member name plus ".Description". Any other parameter, including none,
 * throws.
 */
using System;
using System.Globalization;
using ProgramTextConverter = Cyravex.Talnedor.Base.UserSelection.Engine.Converters.ProgramTextConverter;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Views.Converters;

internal class TextConverter : ProgramTextConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string text = parameter?.ToString() ?? string.Empty;

        switch (text)
        {
            case "Enum":
                return base.Convert(value, targetType, parameter, culture);
            case "Description":
                // For example, OptimizationTypes.TenPack becomes
                // "OptimizationTypes.TenPack.Description", while a null value gives just
                // ".Description".
                string textId = GetApplicationEnumTextId(value) + ".Description";
                return base.Convert(textId, targetType, null, culture);
            default:
                throw new ArgumentOutOfRangeException("textParameter", text, $"Invalied value of text parameter (VALUE: {text})");
        }
    }

    /// <summary>The text id of an enum value: its type name and member name, e.g. "OptimizationType.TenPack".</summary>
    private static string GetApplicationEnumTextId(object value)
    {
        return value == null ? string.Empty : $"{value.GetType().Name}.{value}";
    }
}
