 
/*
 * Exposes one static eight-byte array shared by all callers.
 */
namespace Shared.Common.Infrastructure.Globalization
{
    public static class Brush
    {
        /// <summary>
        /// Readonly fixes only the reference, so any caller can still overwrite its elements.
        /// </summary>
        public static readonly byte[] Component_Brush = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
    }
}
