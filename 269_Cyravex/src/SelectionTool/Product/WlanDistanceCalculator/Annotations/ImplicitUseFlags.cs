/*
 * Two flag enums: ImplicitUseKindFlags.Default combines Access, Assign and fixed-signature
 * instantiation into 1|2|4 = 7, and ImplicitUseTargetFlags.WithMembers is Itself|Members = 3.
 */
using System;

namespace Cyravex.SelectionTool.Product.WlanDistanceCalculator.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
