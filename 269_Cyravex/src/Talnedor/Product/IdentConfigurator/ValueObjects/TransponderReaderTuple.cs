/*
 * Read-only pairing of a transponder with a reader and antenna, together with the minimum and
 * maximum read distance for that combination.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects
{
    public class TransponderReaderTuple
    {
        /// <summary>
        /// Unlike the other tuple types, the transponder comes first here; both distances are
        /// stored as given, with no range or ordering check.
        /// </summary>
        public TransponderReaderTuple(string transponderMlfb, 
            string readerMlfb, 
            string antennaMlfb,
            int minReadDistance,
            int maxReadDistance)

        {
            MinReadDistance = minReadDistance;
            AntennaMlfb = antennaMlfb;
            MaxReadDistance = maxReadDistance;
            ReaderMlfb = readerMlfb;
            TransponderMlfb = transponderMlfb;
        }

        public string AntennaMlfb { get; }
        public int MaxReadDistance { get; }
        public int MinReadDistance { get; }
        public string ReaderMlfb { get; }
        public string TransponderMlfb { get; }
    }
}
