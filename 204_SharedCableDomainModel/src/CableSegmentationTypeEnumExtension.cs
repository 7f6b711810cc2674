/*
 * Derives cable structure facts from a CableSegmentationType: how many extension cables it has,
 * and whether it includes any cable, a basic cable, an adapter cable, or mounting components. Each
 * method is an independent switch with a default arm. Unnamed values therefore give 0 or false,
 * except in HasCable and CanHaveMountingComponents, whose default is true. Several checks are
 * consistent by construction: HasExtension matches ExtensionCount above zero, and every adapter
 * value except AdapterOnly also has a basic cable.
 */
using Shared.Common.DomainModel;

namespace Shared.Cable.DomainModel;

public static class CableSegmentationTypeEnumExtension {
    /// <summary>
    /// Returns the number of extension cables the given <see cref="CableSegmentationType"/> supports.
    /// </summary>
    /// <param name="segmentation">The segmentation type.</param>
    public static int ExtensionCount(this CableSegmentationType segmentation) {
        // Adapter variants count the same extensions as their basic counterparts; for example,
        // AdapterWithBasicTwoExtensions gives 2. Basic, AdapterWithBasic, AdapterOnly and any
        // unnamed value give 0.
        return segmentation switch {
            CableSegmentationType.BasicWithOneExtension or CableSegmentationType.AdapterWithBasicOneExtension => 1,
            CableSegmentationType.BasicWithTwoExtensions or CableSegmentationType.AdapterWithBasicTwoExtensions => 2,
            CableSegmentationType.BasicWithThreeExtensions or CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated => 3,
            CableSegmentationType.BasicWithFourExtensions_deprecated => 4,
            _ => 0,
        };
    }

    /// <summary>
    /// NoCableExtendable returns false here but true in HasCable, so the two checks differ for that
    /// value.
    /// </summary>
    public static bool CanHaveMountingComponents(this CableSegmentationType segmentation) {
        return segmentation switch {
            CableSegmentationType.NoCable or CableSegmentationType.NoCableExtendable => false,
            _ => true,
        };
    }

    /// <summary>
    /// Names exactly the seven values for which ExtensionCount is above zero, so this always agrees
    /// with ExtensionCount &gt; 0.
    /// </summary>
    public static bool HasExtension(this CableSegmentationType segmentation) {
        return segmentation switch {
            CableSegmentationType.BasicWithOneExtension
            or CableSegmentationType.BasicWithTwoExtensions
            or CableSegmentationType.BasicWithThreeExtensions
            or CableSegmentationType.BasicWithFourExtensions_deprecated
            or CableSegmentationType.AdapterWithBasicOneExtension
            or CableSegmentationType.AdapterWithBasicTwoExtensions
            or CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated
                => true,
            _ => false,
        };
    }

    /// <summary>
    /// Only NoCable returns false; NoCableExtendable and any value not named elsewhere return true.
    /// </summary>
    public static bool HasCable(this CableSegmentationType segmentation) {
        return segmentation switch {
            CableSegmentationType.NoCable => false,
            _ => true,
        };
    }

    /// <summary>
    /// AdapterOnly is the only value here that does not also pass HasBasicCable.
    /// </summary>
    public static bool HasAdapterCable(this CableSegmentationType segmentation) {
        return segmentation switch {
            CableSegmentationType.AdapterWithBasic
            or CableSegmentationType.AdapterWithBasicOneExtension
            or CableSegmentationType.AdapterWithBasicTwoExtensions
            or CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated
            or CableSegmentationType.AdapterOnly
                => true,
            _ => false,
        };
    }

    /// <summary>
    /// True for Basic, each BasicWith value and each AdapterWithBasic value. AdapterOnly, NoCable,
    /// NoCableExtendable and any other value fall to false.
    /// </summary>
    public static bool HasBasicCable(this CableSegmentationType segmentation) {
        return segmentation switch {
            CableSegmentationType.Basic or CableSegmentationType.BasicWithOneExtension or CableSegmentationType.BasicWithTwoExtensions or CableSegmentationType.BasicWithThreeExtensions or CableSegmentationType.BasicWithFourExtensions_deprecated or CableSegmentationType.AdapterWithBasic or CableSegmentationType.AdapterWithBasicOneExtension or CableSegmentationType.AdapterWithBasicTwoExtensions or CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated => true,
            _ => false,
        };
    }
}
