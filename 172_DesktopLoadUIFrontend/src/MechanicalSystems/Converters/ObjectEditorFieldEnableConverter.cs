/*
 * Decides, for a WPF multi-binding, whether an input field of the object editor is enabled.
 * Convert expects exactly two bound values, the object type and the inertia calculation method,
 * and the field name as the converter parameter. It returns true only when that field belongs to
 * the inputs of that type, and for most types the set depends on whether the method is ByMass.
 * ProvideValue returns the instance itself so the converter can be written inline in XAML, and any
 * other input shape gives false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;


namespace Desktop.Load.UI.Frontend.MechanicalSystems.Converters
{
    public sealed class ObjectEditorFieldEnableConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The list pattern checks both the types and the order of the two values; a missing or
            // non-string parameter, or an unset or wrongly typed value, falls through to false.
            if (values is { Length: 2 } &&
                parameter is string fieldName &&
                values is [ObjectType objType, InertiaCalculationMethod calculationMethod])
            {
                // Field names are compared as exact, case-sensitive strings; MassPoint, ThinBar
                // and SpecificMomentOfInertia ignore the calculation method, and types not listed
                // here enable no field.
                return objType switch
                {
                    ObjectType.SpecificMomentOfInertia => GetSpecificMomentOfInertiaEnabled(fieldName),
                    ObjectType.MassPoint => fieldName == "Mass",
                    ObjectType.SolidCylinder => GetSolidCylinderEnabled(fieldName, calculationMethod),
                    ObjectType.TransversalSolidCylinder => GetTransversalSolidCylinderEnabled(fieldName, calculationMethod),
                    ObjectType.Cuboid => CuboidEnabled(fieldName, calculationMethod),
                    ObjectType.HollowCuboid => HollowCuboidEnabled(fieldName, calculationMethod),
                    ObjectType.HollowCylinder => HollowCylinderEnabled(fieldName, calculationMethod),
                    ObjectType.ThinBar => ThinBarEnabled(fieldName),
                    _ => false,
                };
            }

            return false;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only: a single Binding.DoNothing is returned whatever targetTypes holds, so
            // edits are not written back to the sources.
            return [Binding.DoNothing,];
        }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // in order to use this convert template extension in xaml with {util:ObjectEditorFieldEnableConverter } otherwise the resource can not be properly resolved
            // from the IMultiValueConverter and MarkupExtension
            return this;
        }

        private static bool GetSpecificMomentOfInertiaEnabled(string fieldName)
        {
            return fieldName is "OwnInertia" or "SumInertia" or "Mass";
        }

        private static bool GetSolidCylinderEnabled(string fieldName, InertiaCalculationMethod calculationMethod)
        {
            // ByMass takes the mass directly, while any other method takes density and height
            // instead; OuterRadius is enabled under both.
            return calculationMethod == InertiaCalculationMethod.ByMass ?
                fieldName is "OuterRadius" or "Mass" :
                fieldName is "OuterRadius" or "Density" or "Height";
        }

        private static bool CuboidEnabled(string fieldName, InertiaCalculationMethod calculationMethod)
        {
            return calculationMethod == InertiaCalculationMethod.ByMass ?
                fieldName is "Width" or "Length" or "Mass" : fieldName is "Density" or "Width" or "Length" or "Height";
        }

        private static bool ThinBarEnabled(string fieldName)
        {
            return fieldName is "Length" or "Mass";
        }

        private static bool HollowCylinderEnabled(string fieldName, InertiaCalculationMethod calculationMethod)
        {
            return calculationMethod == InertiaCalculationMethod.ByMass ?
                fieldName is "OuterRadius" or "InnerRadius" or "Mass" :
                fieldName is "OuterRadius" or "InnerRadius" or "Density" or "Height";
        }

        private static bool HollowCuboidEnabled(string fieldName, InertiaCalculationMethod calculationMethod)
        {
            // Width, Length, MassOfMissing and OuterRadius stay enabled under both methods; only
            // Mass versus Height and Density switches.
            return calculationMethod == InertiaCalculationMethod.ByMass ?
                fieldName is "Width" or "Length" or "MassOfMissing" or "OuterRadius" or "Mass" :
                fieldName is "Width" or "Length" or "MassOfMissing" or "OuterRadius" or "Height" or "Density";
        }

        private static bool GetTransversalSolidCylinderEnabled(string fieldName, InertiaCalculationMethod calculationMethod)
        {
            // Unlike SolidCylinder, the non-ByMass set has no Height field, only OuterRadius,
            // Length and Density.
            return calculationMethod == InertiaCalculationMethod.ByMass ?
                fieldName is "OuterRadius" or "Length" or "Mass" :
                fieldName is "OuterRadius" or "Length" or "Density";
        }
    }
}
