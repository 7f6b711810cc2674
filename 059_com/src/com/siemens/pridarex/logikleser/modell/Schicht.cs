/*
 * A named layer of a category that holds its logic lines; the factory sorts each category's layers
 * by name.
 */
namespace com.siemens.pridarex.logikleser.modell;

public class Schicht : System.IComparable<Schicht>
{
    public string name;
    public System.Collections.Generic.List<Logikzeile> zeilen;
    public Schicht(string name)
    {
        this.name = name;
        zeilen = new System.Collections.Generic.List<Logikzeile>();
    }

    /// @see Comparable#compareTo(Object)
    /// 
    public virtual int CompareTo(Schicht o)
    {
        // Ordinal order puts the empty layer name first.
        return string.Compare(name, o.name, System.StringComparison.Ordinal);
    }
}
