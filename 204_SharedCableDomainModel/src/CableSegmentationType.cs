/*
 * Cable segmentations: negative values mark undefined or missing cables, and Basic starts the
 * counted members at zero.
 */
namespace Shared.Cable.DomainModel
{
    public enum CableSegmentationType
    {
        Undefined = -100,

        NoCable = -1,
        // No cable yet, but one may be added (see CableSegmentationTypeEnumExtension).
        NoCableExtendable = -2,
        /// <summary>
        /// Basic is explicitly zero, so the members after it take 1 through 9 in declaration order,
        /// and zero is also default(CableSegmentationType).
        /// </summary>
        Basic = 0,

        BasicWithOneExtension,
        BasicWithTwoExtensions,
        BasicWithThreeExtensions,
        BasicWithFourExtensions_deprecated,

        AdapterWithBasic,
        AdapterWithBasicOneExtension,
        AdapterWithBasicTwoExtensions,
        AdapterWithBasicThreeExtensions_deprecated,

        AdapterOnly
    }
}
