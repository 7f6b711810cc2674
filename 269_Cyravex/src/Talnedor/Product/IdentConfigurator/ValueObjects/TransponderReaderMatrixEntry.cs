/*
 * One reader, antenna and transponder combination whose identifiers are fixed at construction,
 * while Lx and Sg stay writable and can be set afterwards.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects
{
    public class TransponderReaderMatrixEntry
    {
        public TransponderReaderMatrixEntry(string readerMlfb,
            string antennaMlfb,
            string transponderMlfb)
        {
            ReaderMlfb = readerMlfb;
            // Blank antenna numbers are normalised, so " " or "" is stored as null and callers
            // need only test for null.
            AntennaMlfb = string.IsNullOrWhiteSpace(antennaMlfb) ? null : antennaMlfb;
            TransponderMlfb = transponderMlfb;
        }

        public string AntennaMlfb { get; }
        public double Lx { get; set; }
        public string ReaderMlfb { get; }
        public double Sg { get; set; }
        public string TransponderMlfb { get; }
    }
}
