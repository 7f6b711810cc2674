/*
 * Holds ident data for one reader and antenna pair. Per-transponder records sit in a dictionary
 * that starts empty and is filled by callers, and TransponderData holds settable numeric values
 * for one transponder article number.
 */
namespace Cyravex.Business.SelectionTool.Specific.Ident;

public class IdentDataRaw
{
    public IdentDataRaw(string readerMlfb, string antennaMlfb)
    {
        ReaderMlfb = readerMlfb;
        AntennaMlfb = antennaMlfb;
        // The property is get-only, but the dictionary's contents can still be changed.
        TransponderDict = new Dictionary<string, TransponderData>();
    }

    public string ReaderMlfb { get; }

    public string AntennaMlfb { get; }

    public IDictionary<string, TransponderData> TransponderDict { get; }
}

public class TransponderData
{
    public TransponderData(string mlfb)
    {
        Mlfb = mlfb;
    }

    public string Mlfb { get; }

    public double Sg { get; set; }

    public double SaMin { get; set; }

    public double SaMax { get; set; }

    public double Lx { get; set; }

    public double Krd { get; set; }

    public double Kwr { get; set; }

    public double TbyteRd { get; set; }

    public double TbyteWr { get; set; }

    public int MemSize { get; set; }
}
