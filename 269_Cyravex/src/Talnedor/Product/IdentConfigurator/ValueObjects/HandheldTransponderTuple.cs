/*
 * Read-only grouping of the reader, antenna and transponder order numbers that make up one
 * handheld combination.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects
{
    public class HandheldTransponderTuple
    {
        /// <summary>
        /// Arguments come in reader, antenna, transponder order and are stored unchecked, so null
        /// or blank values pass through.
        /// </summary>
        public HandheldTransponderTuple(string readerMlfb, 
            string antennaMlfb,
            string transponderMlfb)

        {
            TransponderMlfb = transponderMlfb;
            ReaderMlfb = readerMlfb;
            AntennaMlfb = antennaMlfb;
        }

        public string AntennaMlfb { get; }
        public string ReaderMlfb { get; }
        public string TransponderMlfb { get; }
    }
}
