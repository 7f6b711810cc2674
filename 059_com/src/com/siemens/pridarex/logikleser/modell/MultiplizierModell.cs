/*
 * Multiplies all values that getStrings returns for one input and returns the product as text; the
 * factory builds this model for type "Mul".
 */
namespace com.siemens.pridarex.logikleser.modell;

public class MultiplizierModell : Modell
{
    internal MultiplizierModell(string hierarchie, string attribut, string modelltyp,
      string beschreibung, System.Collections.Generic.List<Kategorie> kategorien,
      string einheit, string pate)
        : base(hierarchie, attribut, modelltyp, beschreibung, kategorien, einheit, pate)
    {
    }

    /// @see com.siemens.pridarex.logikleser.modell.Modell#getWert(String)
    /// 
    public override string getWert(string mlfbUndOption)
    {
        string[] werte = getStrings(mlfbUndOption);
        // Starting at 1 means an input with no values returns "1"; values 2 and 3 give 6.
        double produkt = 1;
        foreach (string wert in werte)
        {
            if (wert == null)
            {
                throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
            }
            else
            {
                produkt *= string2double(wert);
            }
        }

        return produkt.ToString();
    }
}
