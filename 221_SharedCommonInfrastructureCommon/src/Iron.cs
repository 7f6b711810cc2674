namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// NOTE: The name of this class intentionally left as short and vague.
    /// </summary>
    /// <remarks>
    /// THIS IS MEANT FOR INTERNAL USE ONLY. THIS IS NOT PART OF PUBLIC API OF SIZER FOR PROFESSIONALS!
    /// </remarks>
    public static class Iron
    {
        /// <summary>
        /// Defines the installation component id of the Iron plugin.
        /// </summary>
        /// <remarks>
        /// THIS IS MEANT FOR INTERNAL USE ONLY. THIS IS NOT PART OF PUBLIC API OF SIZER FOR PROFESSIONALS!
        /// </remarks>
        public static readonly byte[] Component_Iron = [ 0x78, 0x07, 0x41, 0x3f, 0x44, 0x28, 0x47, 0x2d ];
    }
}
