/*
 * A model whose value for a key is the sum of the values getStrings returns for it, handed back as
 * text.
 */
using System.Collections.Generic;

namespace com.siemens.pridarex.logikleser.modell
{
    public class AddierModell : Modell
    {
        internal AddierModell(string hierarchie, string attribut, string definition, string einheit, List<Kategorie> kategorien, string standard, string format)
            : base(hierarchie, attribut, definition, einheit, kategorien, standard, format)
        {
        }

        /// <summary>
        /// A null entry throws NichtDefiniertException naming hierarchie, attribut and the key. No
        /// entries sum to 0, and values 1.5 and 2 give 3.5, formatted with the current culture.
        /// </summary>
        public override string getWert(string mlfbUndOption)
        {
            string[] werte = getStrings(mlfbUndOption);
            double summe = 0d;
            foreach (string wert in werte)
            {
                if (wert == null)
                {
                    throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
                }
                summe += Modell.string2double(wert);
            }
            return summe.ToString();
        }
    }
}
