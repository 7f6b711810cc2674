// Missing member of this part, written from its callers (089's result details): an order number held as a string, formatted.
namespace Siemens.Dalrilin.CPD.Common
{
    public static class MlfbStringExtensions
    {
        /// <summary>
        /// The order number in its dashed form (see <see cref="Mlfb.Format(string)"/>).
        /// </summary>
        public static string Format(this string mlfb) => Mlfb.Format(mlfb);
    }
}
