namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Kinds of ident data that can be requested from the product service.
    /// </summary>
    public enum IdentDataTypes
    {
        /// <summary>
        /// Numeric values are fixed explicitly, so a stored or passed integer keeps meaning the
        /// same kind of ident data when members are added or reordered.
        /// </summary>
        MatrixRf200Rf300 = 0,
        MatrixRf600 = 1,
        Groups = 2,
        MappingForSingleKey = 3,
        MappingForTwoKeys = 4,
        HandheldSuitability = 5,
        LxMatrix = 6,
        SgMatrix = 7,
        Tag = 8,
    }
}
