/*
 * Builds a text value for a key by joining the non-null strings the base model yields for it, with
 * an optional separator between them. If there are none, it returns a configured fallback or
 * throws. ToString adds these settings to the base description.
 */
namespace com.siemens.pridarex.logikleser.modell;

using System.Collections.Generic;
using System.Text;
using com.siemens.pridarex.logikleser.util;
using String = string;


public class ZeichenkettenModell : Modell {
    private String tabellenkopf;
    
    // Undefinierter Wert
    private String undefinedValue = null;

    // Trennzeichen
    private String _separator = null;


    internal ZeichenkettenModell(String hierarchie, String vorkommen, String attribut, String kommentar, List<Kategorie> kategorien, String tableHeader,
       String logik, String undefinedValue, String separator, String definition) : base(hierarchie, vorkommen, attribut, kommentar, kategorien, logik, definition) {
       this.tabellenkopf = tableHeader;
       this.undefinedValue = undefinedValue;
       this._separator = separator;
    }


    public override String getWert(String mlfbUndOption) {
       String[] werte = getStrings(mlfbUndOption);

       StringBuilder ergebnis = null;
       // The first non-null entry starts the result, and the inner loop consumes the rest, so the
       // outer loop ends after one pass. For example, {null,"A",null,"B"} with separator "-" gives
       // "A-B", or "AB" without a separator. Null entries never add a separator.
       for (int i = 0; i < werte.Length; i++) {
          if (werte[i] != null) {
             ergebnis = new StringBuilder(werte[i]);
             i++;
             if (_separator == null) {
                while (i < werte.Length) {
                   if (werte[i] != null) {
                      ergebnis.Append(werte[i]);
                   }
                   i++;
                } 
             } else {
                while (i < werte.Length) {
                   if (werte[i] != null) {
                      ergebnis.Append(_separator);
                      ergebnis.Append(werte[i]);
                   }
                   i++;
                }
             }
          }
       }

       // This branch runs when the array is empty or every entry is null. It returns the fallback
       // value, or throws with hierarchy, attribute and key when no fallback is set.
       if (ergebnis == null) {
          if (undefinedValue == null) {
             throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
          } else {
             return undefinedValue;
          }
       } else {
          return ergebnis.ToString();
       }
    }


    public override string Tabellenkopf {
       get {
          return this.tabellenkopf;
       }
    }


    public override String ToString() {
       String s = base.ToString();
       
       StringBuilder verhalten = new StringBuilder();
       if (this.tabellenkopf != null) {
          verhalten.Append("Subattribute:\t\t" + this.tabellenkopf + "\n");
       }
       if (this.undefinedValue != null) {
          // Escaping "|" and newlines keeps the value on one line, and the bars show its exact
          // bounds, including spaces.
          verhalten.Append("UndefinedValue:\t|" + undefinedValue.Replace("|", "\\|").Replace("\n", "\\n") + "|\n");
       }
       if (this._separator != null) {
             verhalten.Append("Separator:\t|" + _separator.Replace("|", "\\|").Replace("\n", "\\n") + "|\n");
       }
       verhalten.Append("Logic:");

       // The settings appear only if the base text contains the "Logic:" label.
       s = s.Replace("Logic:", verhalten.ToString());

       return s;
    }
}
