/*
 * Read-only record of read and write figures and memory size for one reader, antenna and
 * transponder combination.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects
{
    public class TagData
    {
        /// <summary>
        /// Argument byteRead is stored in TByteRead and byteWrite in TByteWrite; arguments are
        /// positional, and nothing is validated, so swapped read and write values go unnoticed.
        /// </summary>
        public TagData(double kRead, double byteRead, double kWrite, double byteWrite, int memSize, string readerMlfb, string antennaMlfb, string transponderMlfb)
        {
            KRead = kRead;
            TByteRead = byteRead;
            KWrite = kWrite;
            TByteWrite = byteWrite;
            MemSize = memSize;
            ReaderMlfb = readerMlfb;
            AntennaMlfb = antennaMlfb;
            TransponderMlfb = transponderMlfb;
        }

        public double KRead { get; }
        public double KWrite { get; }
        public double TByteWrite { get; }
        public double TByteRead { get; }
        public int MemSize { get; }
        public string ReaderMlfb { get; }
        public string AntennaMlfb { get; }
        public string TransponderMlfb { get; }
    }
}
