/*
 * Decides whether a field of a general inertia editor form is enabled, given the selected inertia
 * object type as the bound value and the field name as the converter parameter. Each supported
 * type has its own helper that lists its enabled field names. Conversion is one-way, and because
 * the class is a markup extension that returns itself, XAML can create it inline without a
 * resource.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Converters;

public sealed class GeneralInertiaEditorFieldEnableConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A value that isn't an InertiaObjectType, or a parameter that isn't a non-null string,
        // falls through to false, so the field shows as disabled.
        if (value is InertiaObjectType inertiaObjectType)
        {
            var formId = parameter as string;
            if (formId is not null)
            {
                // Types without a helper fall to the discard arm and give false. For example,
                // HollowCylinder with "InnerRadius" gives true, while Cuboid with "InnerRadius"
                // gives false.
                return inertiaObjectType switch
                {
                    InertiaObjectType.SolidCylinder => GetSolidCylinderEnabled(formId),
                    InertiaObjectType.TransversalSolidCylinder => GetTransversalSolidCylinderEnabled(formId),
                    InertiaObjectType.Cuboid => CuboidEnabled(formId),
                    InertiaObjectType.HollowCuboid => HollowCuboidEnabled(formId),
                    InertiaObjectType.HollowCylinder => HollowCylinderEnabled(formId),
                    InertiaObjectType.ThinBar => ThinBarEnabled(formId),
                    _ => false
                };
            }
        }

        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The enabled state only flows from type to field, so nothing is written back to the
        // source.
        return Binding.DoNothing;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }

    private static bool GetTransversalSolidCylinderEnabled(string fieldName)
    {
        // The match is ordinal and case-sensitive, so parameter strings in XAML must use this
        // exact spelling.
        return fieldName == "OuterRadius" ||
               fieldName == "Length";
    }

    private static bool GetSolidCylinderEnabled(string fieldName)
    {
        return fieldName == "OuterRadius";
    }

    private static bool CuboidEnabled(string fieldName)
    {
        return fieldName == "Width" ||
               fieldName == "Length";
    }

    private static bool ThinBarEnabled(string fieldName)
    {
        return fieldName == "Length";
    }

    private static bool HollowCylinderEnabled(string fieldName)
    {
        return fieldName == "OuterRadius" ||
               fieldName == "InnerRadius";
    }

    private static bool HollowCuboidEnabled(string fieldName)
    {
        return fieldName == "Width" ||
               fieldName == "Length" ||
               fieldName == "MassOfMissing" ||
               fieldName == "OuterRadius";
    }
}
