/*
 * Maps a shape enum value to the resource path of the XAML image that illustrates it. ObjectType
 * values pick from the ObjectsEditor image set, where for most solid shapes the calculation method
 * chooses between a plain image and an _H variant. InertiaObjectType values pick from the
 * InertiaCalculator set, which has one image per shape. Anything else, including null or an enum
 * member not listed, yields null.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views
{
    public static class ObjectImageXamlResourceFinder
    {
        /// <summary>
        /// The switch matches on the runtime type of the boxed value, so a plain int with the same
        /// number matches neither case. calculationMethod only matters for ObjectType; it defaults
        /// to ByMass, which selects the plain images.
        /// </summary>
        public static string FindResource(
            object value,
            InertiaCalculationMethod calculationMethod = InertiaCalculationMethod.ByMass)
        {
            switch (value)
            {
                case ObjectType:
                    var objectType = (ObjectType)value;

                    switch (objectType)
                    {
                        // These two shapes and ThinBar ignore the calculation method.
                        case ObjectType.SpecificMomentOfInertia:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfSpecific.xaml";

                        case ObjectType.MassPoint:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfMassPoint.xaml";

                        case ObjectType.Cuboid:
                            // ByDensity selects the _H image and any other method the plain one.
                            // For example, Cuboid with ByDensity gives InertiaOfCuboid_H.xaml, and
                            // with ByMass it gives InertiaOfCuboid.xaml.
                            return UseHeight(calculationMethod)
                                ? "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfCuboid_H.xaml"
                                : "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfCuboid.xaml";

                        case ObjectType.HollowCuboid:
                            return UseHeight(calculationMethod)
                                ? "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfHollowCuboid_H.xaml"
                                : "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfHollowCuboid.xaml";

                        case ObjectType.SolidCylinder:
                            return UseHeight(calculationMethod)
                                ? "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfFullCylinder_H.xaml"
                                : "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfFullCylinder.xaml";

                        case ObjectType.HollowCylinder:
                            return UseHeight(calculationMethod)
                                ? "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfHollowCylinder_H.xaml"
                                : "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfHollowCylinder.xaml";

                        case ObjectType.ThinBar:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfThinBar.xaml";

                        case ObjectType.TransversalSolidCylinder:
                            return UseHeight(calculationMethod)
                                ? "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfTransversalFullCylinder_H.xaml"
                                : "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.ObjectsEditor.InertiaOfTransversalFullCylinder.xaml";
                    }

                    // ObjectType members not listed above fall through to the final null.
                    break;
                
                case InertiaObjectType:
                    var inertiaObjectType = (InertiaObjectType)value;

                    // The calculator images do not depend on the calculation method.
                    switch (inertiaObjectType)
                    {
                        case InertiaObjectType.Cuboid:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.InertiaCalculator.InertiaOfCuboid.xaml";

                        case InertiaObjectType.HollowCuboid:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.InertiaCalculator.InertiaOfHollowCuboid.xaml";

                        case InertiaObjectType.SolidCylinder:
                            // SolidCylinder maps to InertiaOfCylinder here, while the objects
                            // editor set names its image InertiaOfFullCylinder.
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.InertiaCalculator.InertiaOfCylinder.xaml";

                        case InertiaObjectType.HollowCylinder:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.InertiaCalculator.InertiaOfHollowCylinder.xaml";

                        // The thin-walled hollow cylinder (now the thin bar) shows the thin bar image.
                        case InertiaObjectType.ThinBar:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.InertiaCalculator.InertiaOfThinBar.xaml";

                        case InertiaObjectType.TransversalSolidCylinder:
                            return "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.InertiaCalculator.InertiaOfTransversalFullCylinder.xaml";
                    }

                    // Unlisted InertiaObjectType members also end in null.
                    break;
            }

            // Callers must handle null when no image exists for the value.
            return null;
        }

        /// <summary>
        /// True only for ByDensity; every other method, including the ByMass default, uses the
        /// plain images.
        /// </summary>
        private static bool UseHeight(InertiaCalculationMethod calculationMethod) =>
            calculationMethod == InertiaCalculationMethod.ByDensity;
    }
}
