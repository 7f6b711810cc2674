/*
 * Immutable pairing of an original MLFB with its replacement MLFB and the ConversionType linking
 * them, fixed at construction.
 */
namespace Cyravex.Plugin
{
    [PublicAPI]
    public class ProductConversion
    {
        public ProductConversion(string originalMlfb, string newMlfb, ConversionType conversion)
        {
            OriginalMlfb = originalMlfb;
            NewMlfb = newMlfb;
            Conversion = conversion;
        }

        public ConversionType Conversion { get; }

        public string NewMlfb { get; }

        public string OriginalMlfb { get; }
    }
}
