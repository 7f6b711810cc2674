/*
 * Checks and completes a product code and returns it together with its existence value. The code
 * has the form base, then '+' options, then '~' pseudo-options. vorbehandlungKomplettPerform first
 * normalizes raw input with MlfbWerkzeuge.vorbehandlung. vorbehandlungServerPerform then maps the
 * code through productCodeVerbose until it stops changing, merges back any input parts the mapping
 * asks for, and checks the base length, existence and the description of each option and
 * pseudo-option. A null model skips its step. Failures inside the checks leave as MlfbException2,
 * while null input raises ArgumentException.
 */
using System;
using System.Text;
using ConversionHelpers;
using com.siemens.pridarex.logikleser.modell;
using stroweichware.mlfbvorbehandlung;

namespace com.siemens.pridarex.logikleser.mlfbvorbehandlung2
{
    public class MlfbVorbehandlung2
    {
        public static string[] vorbehandlungKomplettPerform(string mlfbRaw, Modell mlfbLength, Modell existence, Modell optionDescription, Modell productCodeVerbose, string[] benutzergruppen)
        {
            // An MlfbException from the normalization is not caught here and reaches the caller
            // unchanged.
            return vorbehandlungServerPerform(MlfbWerkzeuge.vorbehandlung(mlfbRaw), mlfbLength, existence, optionDescription, productCodeVerbose, benutzergruppen);
        }

        /// <summary>
        /// Returns the code and the existence value as a two-element array; the second element is
        /// null when existence is null.
        /// </summary>
        public static string[] vorbehandlungServerPerform(string mlfb_O_P_in, Modell mlfbLength, Modell existence, Modell optionDescription, Modell productCodeVerbose, string[] benutzergruppen)
        {
            // This runs before the try block, so this ArgumentException is not turned into an
            // MlfbException2.
            if (mlfb_O_P_in == null)
            {
                throw new ArgumentException();
            }
            string mlfb = mlfb_O_P_in;
            try
            {
                string[] optionsTeile;
                string[] pseudoTeile;
                string existenz;

                if (productCodeVerbose != null)
                {
                    try
                    {
                        // Caps the mapping so that a chain that never settles, such as two codes
                        // mapping to each other, ends in MODELLIERUNGSFEHLER instead of looping
                        // forever.
                        int durchlauf = 0;
                        string vorher;
                        do
                        {
                            // The old counter value is compared, so twenty passes run and the
                            // twenty-first attempt throws.
                            if (durchlauf++ == 20)
                            {
                                throw new MlfbException2(MlfbFehler2.MODELLIERUNGSFEHLER, productCodeVerbose.hierarchie + "(" + mlfb_O_P_in + ")");
                            }
                            vorher = mlfb;
                            // Each pass replaces the code with its modelled form; the loop stops
                            // when a pass returns exactly what it was given.
                            mlfb = productCodeVerbose.getWert(mlfb);
                            // The uppercase markers ask for the input's options or pseudo-options
                            // to be merged back. They are stripped first so they never reach the
                            // next lookup.
                            bool explizitOptionen = mlfb.Contains("~_EXPLICIT_O");
                            if (explizitOptionen)
                            {
                                mlfb = mlfb.Replace("~_EXPLICIT_O", "");
                            }
                            bool explizitPseudo = mlfb.Contains("~_EXPLICIT_P");
                            if (explizitPseudo)
                            {
                                mlfb = mlfb.Replace("~_EXPLICIT_P", "");
                            }
                            // Merging inside the loop makes the merged code the input of the next
                            // pass, so it also takes part in the fixed-point test.
                            mlfb = mergeExplicit(mlfb, mlfb_O_P_in, explizitOptionen, explizitPseudo);
                        } while (!mlfb.Equals(vorher));
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the mapping loop, the pass limit included, is rethrown as
                        // MODELLIERUNGSFEHLER with the caught exception's Message as cause; for an
                        // MlfbException2 that Message is its beschreibung.
                        throw new MlfbException2(MlfbFehler2.MODELLIERUNGSFEHLER, ex.Message);
                    }
                    // Lowercase markers are handled once after the loop, so their merged result is
                    // not mapped again.
                    if (mlfb.Contains("~_EXPLICIT_"))
                    {
                        bool explizitOptionen = mlfb.Contains("~_EXPLICIT_o");
                        if (explizitOptionen)
                        {
                            mlfb = mlfb.Replace("~_EXPLICIT_o", "");
                        }
                        bool explizitPseudo = mlfb.Contains("~_EXPLICIT_p");
                        if (explizitPseudo)
                        {
                            mlfb = mlfb.Replace("~_EXPLICIT_p", "");
                        }
                        mlfb = mergeExplicit(mlfb, mlfb_O_P_in, explizitOptionen, explizitPseudo);
                    }
                }

                // optionsTeile comes only from the text before the first '~'. "BASE+A01+B02~x"
                // gives optionsTeile BASE, A01, B02 and pseudoTeile BASE+A01+B02, x.
                optionsTeile = StringHelper.Split(mlfb, "~", true)[0].Split('+', StringSplitOptions.None);
                pseudoTeile = StringHelper.Split(mlfb, "~", true);

                if (mlfbLength != null)
                {
                    int laenge;
                    try
                    {
                        // Any failure of the lookup or the parse falls back to a length of 16.
                        laenge = int.Parse(mlfbLength.getWert(optionsTeile[0]));
                    }
                    catch (Exception)
                    {
                        laenge = 16;
                    }
                    // The allowed base length is laenge, or laenge + 1 when the extra last
                    // character is 'Z' and options follow. With laenge 16, a 17-character base
                    // ending in Z plus "+A01" loses its Z, while the same base without options
                    // raises M_Z_ZUVIEL.
                    if (optionsTeile[0].Length < laenge)
                    {
                        throw new MlfbException2(MlfbFehler2.M_ZU_KURZ);
                    }
                    if (optionsTeile[0].Length > laenge + 1)
                    {
                        throw new MlfbException2(MlfbFehler2.M_ZU_LANG);
                    }
                    if (optionsTeile[0].Length == laenge + 1)
                    {
                        if (optionsTeile[0][laenge] == 'Z')
                        {
                            if (optionsTeile.Length > 1)
                            {
                                // Every "Z+" pair in the code becomes "+", then both part arrays
                                // are rebuilt from the changed code.
                                mlfb = mlfb.Replace("Z+", "+");
                                optionsTeile = StringHelper.Split(mlfb, "~", true)[0].Split('+', StringSplitOptions.None);
                                pseudoTeile = StringHelper.Split(mlfb, "~", true);
                            }
                            else
                            {
                                throw new MlfbException2(MlfbFehler2.M_Z_ZUVIEL);
                            }
                        }
                        else
                        {
                            throw new MlfbException2(MlfbFehler2.M_ZU_LANG);
                        }
                    }
                }

                existenz = null;
                if (existence != null)
                {
                    existenz = existence.getWert(mlfb);
                    // Only the exact value "0" counts as missing; any other value is accepted and
                    // returned as the second element.
                    if (existenz.Equals("0"))
                    {
                        throw new MlfbException2(MlfbFehler2.INEXISTENT, mlfb_O_P_in);
                    }
                }

                if (optionDescription != null)
                {
                    // Each option is looked up under base + "+" + option; an empty description
                    // marks it unknown, and a description containing a line break marks it
                    // ambiguous.
                    if (optionsTeile.Length > 1)
                    {
                        StringBuilder unbekannt = new StringBuilder("");
                        StringBuilder mehrdeutig = new StringBuilder("");
                        // Every offending option is collected before anything is thrown, so the
                        // cause lists them all, for example "+A01+B02".
                        for (int i = 1; i < optionsTeile.Length; i++)
                        {
                            string beschreibung;
                            try
                            {
                                beschreibung = optionDescription.getWert(optionsTeile[0] + "+" + optionsTeile[i]);
                            }
                            catch (Exception)
                            {
                                // A lookup that throws stops the check at once, with the model's
                                // hierarchie followed by the key in parentheses as cause.
                                string ursache = optionDescription.hierarchie + "(" + optionsTeile[0] + "+" + optionsTeile[i] + ")";
                                throw new MlfbException2(MlfbFehler2.MODELLIERUNGSFEHLER, ursache);
                            }
                            if (beschreibung.Equals(""))
                            {
                                unbekannt.Append("+");
                                unbekannt.Append(optionsTeile[i]);
                            }
                            else if (beschreibung.Contains("\n"))
                            {
                                mehrdeutig.Append("+");
                                mehrdeutig.Append(optionsTeile[i]);
                            }
                        }
                        // Unknown options take precedence; ambiguous ones are reported only when
                        // no option is unknown.
                        if (!unbekannt.ToString().Equals(""))
                        {
                            throw new MlfbException2(MlfbFehler2.O_UNBEKANNT, unbekannt.ToString());
                        }
                        if (!mehrdeutig.ToString().Equals(""))
                        {
                            throw new MlfbException2(MlfbFehler2.MODELLIERUNGSFEHLER, mehrdeutig.ToString());
                        }
                    }
                    if (pseudoTeile.Length > 1)
                    {
                        StringBuilder unbekannt = new StringBuilder("");
                        StringBuilder mehrdeutig = new StringBuilder("");
                        for (int i = 1; i < pseudoTeile.Length; i++)
                        {
                            string beschreibung;
                            try
                            {
                                // The key uses optionsTeile[0], so the options never become part
                                // of a pseudo-option's key.
                                beschreibung = optionDescription.getWert(optionsTeile[0] + "~" + pseudoTeile[i]);
                            }
                            catch (Exception)
                            {
                                string ursache = optionDescription.hierarchie + "(" + optionsTeile[0] + "~" + pseudoTeile[i] + ")";
                                throw new MlfbException2(MlfbFehler2.MODELLIERUNGSFEHLER, ursache);
                            }
                            // A description counts only if it opens with the pseudo-option itself,
                            // so for pseudo-option x it must start with "~x: "; any other text is
                            // treated as unknown.
                            if (beschreibung.Equals("") || !beschreibung.StartsWith("~" + pseudoTeile[i] + ": ", StringComparison.Ordinal))
                            {
                                unbekannt.Append("~");
                                unbekannt.Append(pseudoTeile[i]);
                            }
                            else if (beschreibung.Contains("\n"))
                            {
                                mehrdeutig.Append("~");
                                mehrdeutig.Append(pseudoTeile[i]);
                            }
                        }
                        if (!unbekannt.ToString().Equals(""))
                        {
                            throw new MlfbException2(MlfbFehler2.P_UNBEKANNT, unbekannt.ToString());
                        }
                        if (!mehrdeutig.ToString().Equals(""))
                        {
                            throw new MlfbException2(MlfbFehler2.MODELLIERUNGSFEHLER, mehrdeutig.ToString());
                        }
                    }
                }

                return new string[] { mlfb, existenz };
            }
            catch (MlfbException2)
            {
                // Errors already classified pass through unchanged; every other exception becomes
                // UNBEKANNT with the raw input as cause.
                throw;
            }
            catch (Exception)
            {
                throw new MlfbException2(MlfbFehler2.UNBEKANNT, mlfb_O_P_in);
            }
        }

        /// <summary>
        /// Chooses which tail of the original input to merge into the modelled code. With both
        /// flags it takes everything from the first '+' or '~'. With options only it takes the '+'
        /// section up to the next '~'. With pseudo-options only it takes everything from the first
        /// '~'. Without a flag, or when the input lacks the needed sign, modelliert comes back
        /// unchanged.
        /// </summary>
        private static string mergeExplicit(string modelliert, string original, bool explizitOptionen, bool explizitPseudo)
        {
            if (explizitOptionen && explizitPseudo)
            {
                char[] zeichen = original.ToCharArray();
                for (int i = 0; i < zeichen.Length; i++)
                {
                    if (zeichen[i] == '+' || zeichen[i] == '~')
                    {
                        modelliert = mergeSorted(modelliert, original.Substring(i));
                        break;
                    }
                }
            }
            else if (explizitOptionen)
            {
                char[] zeichen = original.ToCharArray();
                int plusIndex = -1;
                for (int i = 0; i < zeichen.Length; i++)
                {
                    if (zeichen[i] == '+')
                    {
                        plusIndex = i;
                        break;
                    }
                }
                if (plusIndex != -1)
                {
                    int tildeIndex = -1;
                    // The '~' search starts at the '+', so a '~' before the first '+' does not end
                    // the option section; "BASE+A01~x" yields the tail "+A01".
                    for (int i = plusIndex; i < zeichen.Length; i++)
                    {
                        if (zeichen[i] == '~')
                        {
                            tildeIndex = i;
                            break;
                        }
                    }
                    if (tildeIndex == -1)
                    {
                        modelliert = mergeSorted(modelliert, original.Substring(plusIndex));
                    }
                    else
                    {
                        modelliert = mergeSorted(modelliert, original.Substring(plusIndex, tildeIndex - plusIndex));
                    }
                }
            }
            else if (explizitPseudo)
            {
                char[] zeichen = original.ToCharArray();
                for (int i = 0; i < zeichen.Length; i++)
                {
                    if (zeichen[i] == '~')
                    {
                        modelliert = mergeSorted(modelliert, original.Substring(i));
                        break;
                    }
                }
            }
            return modelliert;
        }

        /// <summary>
        /// Merges the option and pseudo-option parts of two codes in ordinal order, keeping the
        /// head of erste and dropping the head of zweite. Inserting '#' before each sign and
        /// splitting on it leaves each part with its leading sign. Since '+' sorts before '~',
        /// options come before pseudo-options when both inputs are already ordered.
        /// </summary>
        private static string mergeSorted(string erste, string zweite)
        {
            StringBuilder ergebnis = new StringBuilder(erste.Length + zweite.Length);
            string[] ersteTeile = erste.Replace("+", "#+").Replace("~", "#~").Split("#", StringSplitOptions.None);
            string[] zweiteTeile = zweite.Replace("+", "#+").Replace("~", "#~").Split("#", StringSplitOptions.None);
            ergebnis.Append(ersteTeile[0]);
            int i = 1;
            int j = 1;
            // A two-way merge in which equal parts are written once; "ABC+A01~x" merged with
            // "+B02" gives "ABC+A01+B02~x".
            while (i < ersteTeile.Length || j < zweiteTeile.Length)
            {
                if (i == ersteTeile.Length)
                {
                    ergebnis.Append(zweiteTeile[j++]);
                }
                else if (j == zweiteTeile.Length)
                {
                    ergebnis.Append(ersteTeile[i++]);
                }
                else if (string.Compare(ersteTeile[i], zweiteTeile[j], StringComparison.Ordinal) < 0)
                {
                    ergebnis.Append(ersteTeile[i++]);
                }
                else if (string.Compare(ersteTeile[i], zweiteTeile[j], StringComparison.Ordinal) > 0)
                {
                    ergebnis.Append(zweiteTeile[j++]);
                }
                else
                {
                    ergebnis.Append(ersteTeile[i++]);
                    j++;
                }
            }
            return ergebnis.ToString();
        }
    }
}
