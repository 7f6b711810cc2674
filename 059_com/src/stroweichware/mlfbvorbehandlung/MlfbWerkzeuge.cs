/*
 * Normalizes a raw product code into canonical form and rejects malformed codes with
 * MlfbException. vorbehandlung strips dashes and spaces, uppercases everything outside
 * pseudo-options and separates the pseudo-option text from the base and options. It then runs the
 * format checks and rebuilds the code as the base, sorted '+' options and sorted '~'
 * pseudo-options; "ab-c+x02+x01~Qr" becomes "ABC+X01+X02~Qr".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ConversionHelpers;

namespace stroweichware.mlfbvorbehandlung
{
    public class MlfbWerkzeuge
    {
        public static string vorbehandlung(string mlfbRoh)
        {
            if (mlfbRoh == null)
            {
                // This is thrown before the try block, so it is not turned into an MlfbException.
                throw new ArgumentException();
            }
            try
            {
                string mlfb = mlfbRoh.Replace("-", "").Replace(" ", "");

                StringBuilder grossSchreibung = new StringBuilder();
                // A '~' switches uppercasing off and a '+' switches it back on, so pseudo-option
                // text keeps its case; char.ToUpper follows the current culture.
                bool gross = true;
                foreach (char zeichen in mlfb.ToCharArray())
                {
                    if (zeichen == '~')
                    {
                        gross = false;
                    }
                    else if (zeichen == '+')
                    {
                        gross = true;
                    }
                    if (gross)
                    {
                        grossSchreibung.Append(char.ToUpper(zeichen));
                    }
                    else
                    {
                        grossSchreibung.Append(zeichen);
                    }
                }
                mlfb = grossSchreibung.ToString();

                StringBuilder mlfbUndOptionen = new StringBuilder();
                StringBuilder pseudoTeil = new StringBuilder();
                bool inPseudooption = false;
                // Characters from a '~' up to the next '+' go to pseudoTeil, the '~' included.
                // Everything else, that '+' included, goes to mlfbUndOptionen, so "X~a+B01" yields
                // "X+B01" and "~a".
                foreach (char zeichen in mlfb.ToCharArray())
                {
                    if (zeichen == '~')
                    {
                        inPseudooption = true;
                    }
                    if (zeichen == '+')
                    {
                        inPseudooption = false;
                    }
                    if (inPseudooption)
                    {
                        pseudoTeil.Append(zeichen);
                    }
                    else
                    {
                        mlfbUndOptionen.Append(zeichen);
                    }
                }

                // The pattern \+ matches a literal plus sign; teile[0] is the base and the
                // remaining parts are options.
                string[] teile = StringHelper.Split(mlfbUndOptionen.ToString(), "\\+", true);

                // The pattern has sixteen single-character classes, so for a 16-character base the
                // unanchored match must still cover the whole base; bases of other lengths skip
                // this check.
                if (teile[0].Length == 16 && !Regex.IsMatch(teile[0], "[0-9][A-Z][A-Z][0-9][0-9][0-9][0-9][0-9][A-Z][A-Z][0-9][0-9][0-9][A-Z][A-Z][0-9]"))
                {
                    throw new MlfbException(MlfbFehler.M_ALPHANUM);
                }
                if (teile[0].Contains("I") || teile[0].Contains("O"))
                {
                    throw new MlfbException(MlfbFehler.M_ZEICHEN_IO);
                }
                // The split trims trailing empty parts, so a trailing '+' has to be caught here
                // because the length check below would not see it.
                if (mlfbUndOptionen.ToString().EndsWith("+", StringComparison.Ordinal) || mlfb.Contains("++"))
                {
                    throw new MlfbException(MlfbFehler.O_LAENGE);
                }
                for (int i = 1; i < teile.Length; i++)
                {
                    if (teile[i].Length != 3)
                    {
                        throw new MlfbException(MlfbFehler.O_LAENGE);
                    }
                }
                // Catches empty pseudo-options: a '~' at the end, or a '~' directly followed by
                // '+' or another '~'.
                if (mlfb.EndsWith("~", StringComparison.Ordinal) || mlfb.Contains("~+") || mlfb.Contains("~~"))
                {
                    throw new MlfbException(MlfbFehler.P_LAENGE);
                }
                foreach (char zeichen in pseudoTeil.ToString().ToCharArray())
                {
                    if (zeichen > 127)
                    {
                        throw new MlfbException(MlfbFehler.P_NICHT_ASCII);
                    }
                }

                List<string> optionen = new List<string>();
                for (int i = 1; i < teile.Length; i++)
                {
                    optionen.Add(teile[i]);
                }
                // Sorting puts duplicates next to each other, so comparing neighbours finds them;
                // the sorted order is also the output order. List.Sort here uses the default
                // culture-sensitive string comparison.
                optionen.Sort();
                for (int i = 1; i < optionen.Count; i++)
                {
                    if (optionen[i - 1].Equals(optionen[i]))
                    {
                        throw new MlfbException(MlfbFehler.O_MEHRFACH);
                    }
                }

                List<string> pseudooptionen = new List<string>();
                // pseudoTeil starts with '~', so the first split element is the empty text before
                // it, and the output loop starts at index 1 to leave it out. With no
                // pseudo-options the split yields just that one empty element, so Count is 1.
                foreach (string pseudooption in StringHelper.Split(pseudoTeil.ToString(), "~", true))
                {
                    pseudooptionen.Add(pseudooption);
                }
                pseudooptionen.Sort();
                for (int i = 1; i < pseudooptionen.Count; i++)
                {
                    if (pseudooptionen[i - 1].Equals(pseudooptionen[i]))
                    {
                        throw new MlfbException(MlfbFehler.P_MEHRFACH);
                    }
                }

                StringBuilder ergebnis = new StringBuilder(teile[0]);
                foreach (string option in optionen)
                {
                    ergebnis.Append("+" + option);
                }
                if (pseudooptionen.Count > 1)
                {
                    for (int i = 1; i < pseudooptionen.Count; i++)
                    {
                        ergebnis.Append("~" + pseudooptionen[i]);
                    }
                }
                return ergebnis.ToString();
            }
            catch (MlfbException)
            {
                // MlfbException passes through unchanged; any other exception becomes UNBEKANNT
                // with no cause.
                throw;
            }
            catch (Exception)
            {
                throw new MlfbException(MlfbFehler.UNBEKANNT);
            }
        }
    }
}
