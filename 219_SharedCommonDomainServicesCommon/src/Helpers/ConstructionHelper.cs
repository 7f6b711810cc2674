/*
 * Derives which line module constructions can be used with a given set of motor module
 * constructions. GetAvailableTypeOfConstructions flags which constructions occur, and
 * GetSupportedLineModuleConstructions turns those flags into a new list.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Helpers
{
    public static class ConstructionHelper
    {
        /// <summary>
        /// Null, empty, or any construction other than Booksize, Chassis or Chassis_2 yields an
        /// empty list. Booksize alone yields [Booksize]. Any Chassis or Chassis_2 yields [Chassis,
        /// Chassis_2], even when mixed with Booksize; for example, [Booksize, Chassis_2] gives
        /// [Chassis, Chassis_2].
        /// </summary>
        public static IReadOnlyList<TypeOfConstruction> GetSupportedLineModuleConstructions(IReadOnlyList<TypeOfConstruction> motorModuleConstructions)
        {
            var supportedTypeOfConstruction = new List<TypeOfConstruction>();

            if (motorModuleConstructions == null || motorModuleConstructions.Count == 0)
            {
                return supportedTypeOfConstruction;
            }

            (bool hasBook, bool hasFlat, bool hasBox, bool hasUnsupported) =
                GetAvailableTypeOfConstructions(motorModuleConstructions);

            // The deconstruction above is positional: Booksize, Chassis1, Chassis2 and Other land
            // in hasBook, hasFlat, hasBox and hasUnsupported, so reordering the tuple would swap
            // the flags. A single unsupported entry empties the result.
            if (hasUnsupported)
            {
                return supportedTypeOfConstruction;
            }

            if (hasBook && !hasFlat && !hasBox)
            {
                supportedTypeOfConstruction.Add(TypeOfConstruction.Booksize);
                return supportedTypeOfConstruction;
            }

            if (hasFlat || hasBox)
            {
                supportedTypeOfConstruction.Add(TypeOfConstruction.Chassis);
                supportedTypeOfConstruction.Add(TypeOfConstruction.Chassis_2);
            }

            return supportedTypeOfConstruction;
        }

        /// <summary>
        /// A flag is set as soon as any element has that construction. The list must not be null,
        /// because it is enumerated directly.
        /// </summary>
        public static (bool Booksize, bool Chassis1, bool Chassis2, bool Other) GetAvailableTypeOfConstructions(
            IReadOnlyList<TypeOfConstruction> motorModuleConstructions)
        {
            var hasFlat = false;
            var hasBox = false;
            var hasBook = false;
            var hasUnsupported = false;

            foreach (var motorModuleTypeOfConstruction in motorModuleConstructions)
            {
                switch (motorModuleTypeOfConstruction)
                {
                    case TypeOfConstruction.Booksize:
                        hasBook = true;
                        break;
                    case TypeOfConstruction.Chassis:
                        hasFlat = true;
                        break;
                    case TypeOfConstruction.Chassis_2:
                        hasBox = true;
                        break;
                    default:
                        hasUnsupported = true;
                        break;
                }
            }

            return (hasBook, hasFlat, hasBox, hasUnsupported);
        }
    }
}
